/*
 * Builds counters and supplies for one Xerox model. Counters come from the base class, with the
 * copy counter overwritten. Supplies come from the standard printer supplies table.
 * LoadSuppliesList gets row ids from GetIds, then reads each row's description, type, colorant,
 * unit, capacity and level. It splits a serial number off the description and lets the Supply
 * compute its status before adding it.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxD125 : XeroxStatistics
    {
        public XeroxD125(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        /// <summary>
        /// Walks the column under 1.3.6.1.2.1.43.11.1.1.2.1 with get-next requests and keeps each
        /// distinct last arc as a supply id, in discovery order. The loop test uses the OID without
        /// a leading dot, and the dot is added only for the request. If a request throws without
        /// updating nextOID, the dotted form fails the test and the walk ends.
        /// </summary>
        int[] GetIds()
        {
            Queue<int> result = new Queue<int>();
            string startingOID = "1.3.6.1.2.1.43.11.1.1.2.1.";
            string nextOID = string.Concat(startingOID, "0");
            while (nextOID.StartsWith(startingOID))
            {
                nextOID = nextOID.Insert(0, ".");
                try
                {
                    if (SnmpHelper.GetNextResponse(ref nextOID, this._printerDevice) != null)
                    {
                        int id = int.Parse(nextOID.Substring(nextOID.LastIndexOf('.') + 1));
                        if (!result.Contains(id))
                        {
                            result.Enqueue(id);
                        }
                    }
                }
                catch
                {
                }
            }
            return result.ToArray();
        }

        string GetDescription(int id)
        {
            // Swaps specific characters for ç and ã before the text is stored or searched.
            return SnmpHelper.GetResponse(oIDDescriptionInitial + id.ToString(), _printerDevice).ToString().Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
        }
        int GetLevel(Supply s, int id)
        {
            int lexLevel = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1." + id.ToString(), _printerDevice);
            // For unit 13 the raw value is scaled by 3.09 and truncated, so 1000 becomes 3090;
            // GetMaxCapacity applies the same rule.
            if (s.Unit == 13)
                lexLevel = (int)(lexLevel * 3.09);
            return lexLevel;
        }
        int GetMaxCapacity(Supply s, int id)
        {

            int lexLevel = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1." + id.ToString(), _printerDevice);
            if (s.Unit == 13)
                lexLevel = (int)(lexLevel * 3.09);
            return lexLevel;
        }

        private string GetColor(Supply s)
        {
            if (s.ColorantIndex == 1)
                return "Black";
            return "NoApply";
        }
        public override void LoadCountersList()
        {
            base.LoadCountersList();
            // Only the first COPIED_PAGES counter is changed. Its Mono and Total both get one OID
            // value, and the return skips the rest.
            foreach (Counter c in _printerDevice.CountersList)
            {
                if (c.Type == CounterType.COPIED_PAGES)
                {
                    c.Total = (c.Mono =
                        SnmpHelper.GetResponseInt32(
                        ".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.39", _printerDevice));
                    return;
                }
            }
        }
        public override void LoadSuppliesList()
        {
            foreach (int i in GetIds())
            {
                Supply s = new Supply();
                s.ClientControlID = (oIDDescriptionInitial + i.ToString());
                s.Description = GetDescription(i);
                // Text after ";sn" in any case becomes the serial number, and the description is
                // cut before the marker; for example, "Drum;SN42" gives "Drum" and "42".
                string lexTxt = ";sn";
                if (s.Description.ToLower().Contains(lexTxt))
                {
                    int posSN = s.Description.ToLower().IndexOf(lexTxt);
                    string str = (s.Description.Substring(posSN + lexTxt.Length));
                    s.SerialNumber = str;
                    s.Description = s.Description.Remove(posSN);
                }
                s.Type =
                    (SupplyType)SnmpHelper.GetResponseInt32(
                    ".1.3.6.1.2.1.43.11.1.1.5.1." + i.ToString(), _printerDevice);
                s.ColorantIndex =
                    SnmpHelper.GetResponseInt32(
                    ".1.3.6.1.2.1.43.11.1.1.3.1." + i.ToString(), _printerDevice);
                s.Unit = SnmpHelper.GetResponseInt32(
                    ".1.3.6.1.2.1.43.11.1.1.7.1." + i.ToString(), _printerDevice);
                s.ColorantIndex
                    = SnmpHelper.GetResponseInt32(
                    ".1.3.6.1.2.1.43.11.1.1.3.1." + i.ToString(), _printerDevice);
                s.ColorantValue = GetColor(s);
                // Unit must already be set, because GetMaxCapacity and GetLevel scale by it, and
                // both values must be in place before CalcStatusSupply.
                s.MaxCapacity = GetMaxCapacity(s, i);
                s.Level = GetLevel(s, i);
                s.CalcStatusSupply();
                Statistic.AddSupply(_printerDevice, s);
            }
        }
    }
}
