/*
 * Builds this model's statistics on a XeroxDefaultModel engine that shares the same PrinterDevice,
 * rather than on the base class's loaders. The engine fills the device's supply and counter lists,
 * and this class then sets colorants from descriptions. It also replaces five counter types with
 * values read from fixed OIDs, two of which depend on the row index of the scanner sub-unit.
 * GetSubUnit finds that index by walking the host-resources device description table over SNMP.
 * Capability getters set fixed flags, and the serial number comes from one fixed OID.
 */
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxColor560 : XeroxStatistics
    {
        /// <summary>
        /// The engine holds the same _printerDevice, so whatever it loads lands in the lists this
        /// class edits afterwards.
        /// </summary>
        XeroxDefaultModel engine;

        public XeroxColor560(PrinterDevice pd)
        {
            _printerDevice = pd;
            engine = new XeroxDefaultModel(_printerDevice);
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override string GetSerialNumber()
        {
            // This call is not wrapped in try/catch, so any exception from the SNMP read or
            // ToString reaches the caller.
            return SnmpHelper.GetResponse(".1.3.6.1.2.1.43.8.2.1.17.1.1", _printerDevice).ToString();
        }

        public override void LoadSuppliesList()
        {
            // Supplies come from the engine rather than the base class; the loop then edits them
            // in place.
            engine.LoadSuppliesList();

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // The colorant is set from the description regardless of supply type. The checks
                // run black, yellow, magenta, cyan, so the last matching word wins, and only black
                // is stored capitalised.
                if (supply.Description.ToLower().Contains("black"))
                {
                    supply.ColorantValue = "Black";
                }

                if (supply.Description.ToLower().Contains("yellow"))
                {
                    supply.ColorantValue = "yellow";                    
                }


                if (supply.Description.ToLower().Contains("magenta"))
                {
                   supply.ColorantValue = "magenta";                    
                }

                if (supply.Description.ToLower().Contains("cyan"))
                {
                    supply.ColorantValue = "cyan";                    
                }
            }
        }

        public override void LoadCountersList()
        {
            engine.LoadCountersList();

            // ToList iterates over a copy, so removing from CountersList inside the loop does not
            // disturb the enumeration.
            foreach (var remove in _printerDevice.CountersList.ToList())
            {
                // These five types are removed so the block below can add them again with
                // model-specific values. If no scanner is found, none of them remains.
                if (remove.Type.Equals(CounterType.MisfeedsCount) ||
                    remove.Type.Equals(CounterType.ImpressionsCount) ||
                    remove.Type.Equals(CounterType.SimplexMisFeedsCount) ||
                    remove.Type.Equals(CounterType.DuplexImpressionsCount) ||
                    remove.Type.Equals(CounterType.DuplexMisFeedsCount))
                {
                    _printerDevice.CountersList.Remove(remove);
                }
            }

            string[] counters = new string[6];
            var copyIndex = string.Empty;
            var oid = "1.3.6.1.2.1.25.3.2.1.3";

            // This walks the hrDeviceDescr column of HOST-RESOURCES-MIB. Slot 3 of the result
            // holds the scanner's row index, or "0" when no description contained "scann".
            counters = GetSubUnit(oid);
            try
            {
                // A "0" in slot 3, like an empty value, leaves copyIndex empty.
                if (counters[3] != null)
                {
                    if (counters[3].Length > 0 && counters[3] != "0")
                    {
                        copyIndex = counters[3];
                    }
                }
            }
            catch { }

            // copyIndex stays empty when no scanner was found, which skips the block.
            if (copyIndex.Length > 0)
            {
                Counter counter = new Counter(CounterType.MisfeedsCount);
                // Example: a scanner at row 5 gives ".1.3.6.1.4.1.253.8.53.13.2.1.6.5.20.21". Only
                // misfeeds and impressions use copyIndex; the three counters after them read the
                // fixed row 102.
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + copyIndex + ".20.21", _printerDevice);
                // Mono and colour are zeroed, so each re-added counter carries only its total.
                counter.Color = counter.Mono = 0;
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.ImpressionsCount);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + copyIndex + ".20.66", _printerDevice);
                counter.Color = counter.Mono = 0;
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.SimplexMisFeedsCount);
                counter.Total =  SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.102.20.11", _printerDevice);
                counter.Color = counter.Mono =  0;
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.DuplexImpressionsCount);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.102.20.12", _printerDevice);
                counter.Color = counter.Mono = 0;
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.DuplexMisFeedsCount);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.102.20.23", _printerDevice);
                counter.Color = counter.Mono = 0;
                Statistic.AddCounter(_printerDevice, counter);
            }
        }

        /// <summary>
        /// Walks the table with get-next requests starting at hrDesc and collects row index to
        /// description pairs. It then sorts the rows into slots: 0 copy, 1 fax, 2 internet fax, 3
        /// scanner. Each slot stays "0" when nothing matches.
        /// </summary>
        private string[] GetSubUnit(string hrDesc)
        {
            string oldhrDesc = hrDesc;
            string valor = string.Empty;
            string[] retorno = { "0", "0", "0", "0", "0" };

            int Index = 0;
            Dictionary<int, string> Dic = new Dictionary<int, string>();

            while (true)
            {
                try
                {
                    // hrDesc is advanced by ref to the next OID. The loop stops when the returned
                    // OID no longer contains the parent entry (the starting OID minus its last
                    // arc) or when any step here throws.
                    SnmpHelper.GetNextResponse(ref hrDesc, _printerDevice);
                    if (hrDesc.IndexOf(oldhrDesc.Substring(0, oldhrDesc.LastIndexOf("."))) == -1) break;

                    // The row index is the last arc. For example, stripping the prefix from
                    // "1.3.6.1.2.1.25.3.2.1.3.5" leaves ".5", then "5", so Index is 5.
                    Index = System.Convert.ToInt32(hrDesc.Replace(hrDesc.Substring(0, hrDesc.LastIndexOf(".")), "").Remove(0, 1));
                }
                catch { break; }

                try
                {
                    if (Index != 0)
                    {
                        // A leading dot is stripped so exactly one is prefixed in the get below.
                        if (hrDesc[0] == '.')
                        {
                            hrDesc = hrDesc.Remove(0, 1);
                        }

                        valor = SnmpHelper.GetResponse("." + hrDesc, _printerDevice).ToString();
                    }
                }
                catch
                {
                    // A failed value read sets hrDesc to null, which skips the Add for this row.
                    hrDesc = null;
                }

                try
                {
                    if (hrDesc != null)
                    {
                        // Dictionary.Add throws on a repeated key, and the catch ends the loop.
                        // Once the walk moves on to the next column of the entry, its first row
                        // index repeats a key already added, so collection stops there.
                        Dic.Add(Index, valor);
                    }
                }
                catch
                {
                    break;
                }

            }

            // The tests run in order, so a description containing "copy" is never classed as
            // scanner or fax. When several rows match one slot, the last one enumerated wins.
            foreach (var kv in Dic)
            {
                if (kv.Value.ToLower().IndexOf("copy") > -1)
                    retorno[0] = kv.Key.ToString();
                else if (kv.Value.ToLower().IndexOf("scann") > -1)
                    retorno[3] = kv.Key.ToString();
                else if (kv.Value.ToLower().IndexOf("fax") > -1 && kv.Value.ToLower().IndexOf("internet") == -1)
                    retorno[1] = kv.Key.ToString();
                else if (kv.Value.ToLower().IndexOf("fax") > -1 && kv.Value.ToLower().IndexOf("internet") > -1)
                    retorno[2] = kv.Key.ToString();
                else if (kv.Value.ToLower().IndexOf("fax") > -1)
                    retorno[4] = kv.Key.ToString();
            }
            return retorno;
        }
    }
}
