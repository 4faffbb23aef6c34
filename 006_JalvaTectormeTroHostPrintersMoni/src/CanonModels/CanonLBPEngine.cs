/*
 * Builds counters from two parallel vendor SNMP tables: counter names under ...2.n and counter
 * values under ...3.n. Each table is fetched for n = 1, 2, 3 and so on until an entry comes back
 * empty. LoadCountersList fills both dictionaries and adds a transactional page counter from
 * OIDGeneral. It then maps the name at each index onto a CounterType member and stores the value
 * at that index as color or mono. The dictionaries are instance state, so GetTypeCounter and
 * GetCounterFromList work only after LoadCountersList has filled them.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    public class CanonLBPEngine : CanonStatistics
    {
        /// <summary>
        /// Keys are full dotted OIDs such as ".1.3.6.1.4.1.1602.1.11.2.1.1.2.3", and values are the
        /// raw counter names as text.
        /// </summary>
        Dictionary<string, string> _typeCounterList;
        /// <summary>
        /// Uses the same key scheme under the value table, and the values are the counter numbers
        /// as text.
        /// </summary>
        Dictionary<string, string> _valueCounterList;


        readonly string _oidType = ".1.3.6.1.4.1.1602.1.11.2.1.1.2.";
        readonly string _oidValue = ".1.3.6.1.4.1.1602.1.11.2.1.1.3.";

        public CanonLBPEngine(JalvaTec.tormeTro.Host.Business.PrinterDevice pd)
        {
            _printerDevice = pd;
        }



        public override void LoadCountersList()
        {
            _typeCounterList = LoadOidListGet(_printerDevice, _oidType);
            _valueCounterList = LoadOidListGet(_printerDevice, _oidValue);




            Counter c_ = new Counter(CounterType.Transactionalpagecounter) { Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice) };

            Statistic.AddCounter(_printerDevice, c_);

            // Indices start at 1, matching the first OID LoadOidListGet fetches, so the n-th value
            // entry pairs with name n.
            int index = 1;

            foreach (var item in _valueCounterList)
            {
                // If no name is stored for this index, GetTypeCounter returns CounterType 0.
                c_ = new Counter(GetTypeCounter(index));
                // A counter counts as color only when its enum name contains "color" in any case.
                // All others go to Mono, and Total is then Mono + Color.
                if (c_.Type.ToString().ToLower().Contains("color"))
                {
                    c_.Color = GetCounterFromList(index);
                }
                else
                {
                    c_.Mono = GetCounterFromList(index);
                }


                c_.Total = c_.Mono + c_.Color;

                Statistic.AddCounter(_printerDevice, c_);

                index++;

            }

        }

        /// <summary>
        /// Splitting on '.' gives an empty first piece exactly when the OID already starts with a
        /// dot, and then it is returned unchanged. A piece from Split never equals ".", so any
        /// other OID gets a dot prepended: "1.3.6" becomes ".1.3.6".
        /// </summary>
        static string CheckDot(string currentOID)
        {
            string[] aux = currentOID.Split(new char[] { '.' });

            if (aux[0] == "")
                return currentOID;

            if (aux[0] != ".")
                currentOID = "." + currentOID;

            return currentOID;
        }

        /// <summary>
        /// Finds the name stored under _oidType + value, normalises it with FormatValue and parses
        /// it as a CounterType member. For example, "Total (Black/Large)" becomes
        /// "Total_Black_Large". Enum.Parse throws if the normalised text is not a member name.
        /// </summary>
        CounterType GetTypeCounter(int value)
        {
            CounterType type = 0;


            foreach (var item in _typeCounterList)
            {
                string aux = _oidType + value.ToString();

                if (item.Key == aux)
                {
                    string formatValue = FormatValue(item);
                    type = (CounterType)Enum.Parse(typeof(CounterType), formatValue);

                }

            }

            return type;
        }

        /// <summary>
        /// Reads oid+1, oid+2 and so on with plain GETs and stores each value under its full OID.
        /// It stops at the first null or empty-string response. currentOID never changes inside the
        /// loop, so the while condition stays true and that check is the only exit.
        /// </summary>
        Dictionary<string, string> LoadOidListGet(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice, string oid)
        {
            Dictionary<string, string> valueList = new Dictionary<string, string>();

            string currentOID = oid;
            object value = SnmpHelper.GetResponse(currentOID + 1, _printerDevice);
            currentOID = CheckDot(currentOID);

            int i = 1; //AQUI DEFINIR QUE O COUNTER iNICIA EM 1

            while (currentOID.Contains(oid))
            {
                if (value == null || (string)value == "")
                    break;
                valueList.Add(currentOID + i, value.ToString());

                // The pre-increment moves i to the next index before the GET, while the Add above
                // used the current index.
                value = SnmpHelper.GetResponse(currentOID + ++i, _printerDevice);

            }

            return valueList;
        }

        /// <summary>
        /// Walks the subtree with GETNEXT, letting SnmpHelper advance currentOID by ref. It stops
        /// when the returned OID leaves the base oid or the value is null, and it ignores OIDs it
        /// has already stored.
        /// </summary>
        Dictionary<string, string> LoadOidList(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice, string oid)
        {
            Dictionary<string, string> valueList = new Dictionary<string, string>();

            string currentOID = oid;

            object value = SnmpHelper.GetNextResponse(ref currentOID, _printerDevice);

            // The OID is given a leading dot so that the Contains test against the dotted base oid
            // can match.
            currentOID = CheckDot(currentOID);

            while (currentOID.Contains(oid))
            {
                if (value == null)
                    break;

                if (!valueList.ContainsKey(currentOID))
                    valueList.Add(currentOID, value.ToString());
                value = SnmpHelper.GetNextResponse(ref currentOID, _printerDevice);
                currentOID = CheckDot(currentOID);

            }

            return valueList;
        }

        /// <summary>
        /// Turns a device counter name into an enum identifier: spaces, '/' and '-' become '_', and
        /// parentheses and '+' are removed.
        /// </summary>
        static string FormatValue(KeyValuePair<string, string> item)
        {
            return item.Value.Replace(" ", "_").Replace("(", "").Replace(")", "").Replace("/", "_").Replace("+", "").Replace("-", "_");
        }

        /// <summary>
        /// Returns the first value whose key contains the dotless table prefix plus the index,
        /// converted to int, or 0 if no key matches. Containment lets the dotless prefix match the
        /// dotted keys. Index 1 would also match keys ending in 10 to 19, so only the first hit is
        /// kept. Convert.ToInt32 throws on non-numeric text.
        /// </summary>
        int GetCounterFromList(int value)
        {

            int result = 0;

            string currentOID = "1.3.6.1.4.1.1602.1.11.2.1.1.3.";

            foreach (var item in _valueCounterList)
            {
                if (item.Key.Contains(currentOID + value.ToString()))
                {
                    result = Convert.ToInt32(item.Value.ToString());
                    break;
                }
            }

            return result;
        }


    }

}
