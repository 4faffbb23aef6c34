/*
 * Builds counters from two parallel SNMP tables indexed from 1, one under _oidType holding counter
 * type names and one under _oidValue holding counter values. LoadCountersList fills both
 * dictionaries first, because both helpers read them. It then adds a total impressions counter and
 * one counter per value row. For row n, GetTypeCounter parses type row n into a CounterType and
 * GetCounterFromList reads value row n as an integer.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    public class CanonLBPNewEngine : CanonStatistics
    {
        /// <summary>
        /// Both dictionaries stay null until LoadCountersList fills them. Their keys are full OIDs
        /// with a leading dot and the row number appended, such as _oidType + "3".
        /// </summary>
        private Dictionary<string, string> _typeCounterList;
        private Dictionary<string, string> _valueCounterList;

        private readonly string _oidType = ".1.3.6.1.4.1.1602.1.11.2.1.1.2.";
        private readonly string _oidValue = ".1.3.6.1.4.1.1602.1.11.2.1.1.3.";

        public CanonLBPNewEngine(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            _typeCounterList = LoadOidListGet(_printerDevice, _oidType);
            _valueCounterList = LoadOidListGet(_printerDevice, _oidValue);

            var counter = new Counter(CounterType.Impressions);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            var pos = 1;
            // pos pairs the n-th value row with the n-th type row. Each counter gets only a Total,
            // and Mono and Color are set to 0.
            foreach (var variable in _valueCounterList)
            {
               counter = new Counter(GetTypeCounter(pos));
               counter.Total = GetCounterFromList(pos);
               counter.Mono = 0;
               counter.Color = 0;
               Statistic.AddCounter(_printerDevice, counter);
               pos ++;
            }
        }

        private static string CheckDot(string currentOID)
        {
            string[] split = currentOID.Split(new char[] { '.' });
            // An OID that already starts with a dot comes back unchanged, and any other gets one
            // prepended, so "1.3.6" becomes ".1.3.6".
            if (split[0] == "")
            {
                return currentOID;
            }
            if (split[0] != ".")
            {
                currentOID = "." + currentOID;
            }
            return currentOID;
        }
        private CounterType GetTypeCounter(int value)
        {
            var counterType = default(CounterType);

            foreach (var variable in _typeCounterList)
            {
                var oid = _oidType + value.ToString();

                // Dictionary keys are unique, so at most one entry matches, and with no match
                // default(CounterType) is returned. A formatted text that is not a CounterType
                // member name makes Enum.Parse throw.
                if (variable.Key == oid)
                {
                    var formatedValue = FormatValue(variable);
                    counterType = (CounterType)Enum.Parse(typeof(CounterType), formatedValue);
                }
            }

            return counterType;
        }

        private Dictionary<string, string> LoadOidListGet(PrinterDevice printerDevice, string oid)
        {
            var OIDValueList = new Dictionary<string, string>();
            string currentOID = oid;
            object value = SnmpHelper.GetResponse(currentOID + "1", _printerDevice);
            currentOID = CheckDot(currentOID);
            int i = 1;
            // currentOID is not reassigned inside the loop, so the loop ends only when a reply is
            // null or empty. Key oid+"1" stores the reply read for oid+"1", and so on for each
            // row.
            while (currentOID.Contains(oid))
            {
                if (value == null || (string)value == "")
                {
                    break;
                }
                OIDValueList.Add(currentOID + i.ToString(), value.ToString());
                value = SnmpHelper.GetResponse((currentOID + ++i).ToString(), _printerDevice);
            }
            return OIDValueList;
        }

        private Dictionary<string, string> LoadOidList(PrinterDevice printerDevice, string oid)
        {
            var OIDValueList = new Dictionary<string, string>();
            string currentOID = oid;
            object value = SnmpHelper.GetNextResponse(ref currentOID, _printerDevice);
            currentOID = CheckDot(currentOID);
            // GET-NEXT advances currentOID by ref. The walk stops on a null reply or once the
            // returned OID no longer contains the starting prefix, and a repeated OID is stored
            // only once.
            while (currentOID.Contains(oid))
            {
                if (value == null)
                {
                    break;
                }
                if (!OIDValueList.ContainsKey(currentOID))
                {
                    OIDValueList.Add(currentOID, value.ToString());
                }
                value = SnmpHelper.GetNextResponse(ref currentOID, _printerDevice);
                currentOID = CheckDot(currentOID);
            }
            return OIDValueList;
        }

        private static string FormatValue(KeyValuePair<string, string> item)
        {
            // Turns label text into an enum-style name. For example, "Total (Black/Large)" becomes
            // "Total_Black_Large".
            return item.Value.Replace(" ", "_").Replace("(", "").Replace(")", "").Replace("/", "_").Replace("+", "").Replace("-", "_");
        }

        private int GetCounterFromList(int value)
        {
            int valueCounter = 0;
            string OID = "1.3.6.1.4.1.1602.1.11.2.1.1.3.";
            foreach (var variable in _valueCounterList)
            {
                // The search string has no leading dot, but Contains matches substrings, so it
                // still finds keys built by LoadOidListGet. With no match the result stays 0, and
                // a non-numeric value makes Convert.ToInt32 throw.
                if (variable.Key.Contains(OID + value.ToString()))
                {
                    valueCounter = Convert.ToInt32(variable.Value.ToString());
                    break;
                }
            }
            return valueCounter;
        }
    }
}
