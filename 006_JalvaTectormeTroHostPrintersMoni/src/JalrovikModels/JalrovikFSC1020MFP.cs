/*
 * Reads a printer's usage counters and its supply table over SNMP for the device given to the
 * constructor. LoadCountersList adds five counters from fixed OIDs. LoadSuppliesList first finds
 * supplies by reading description rows 1, 2, 3 and onward until a read fails or a description is
 * empty. It then makes passes over the device's supplies list to fill colorant index, colorant
 * name, type and level, and a last pass sets capacities. In those passes, list position j is
 * paired with SNMP row j + 1, so they rely on the list order the discovery loop produced.
 */
using System;
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    public class JalrovikFSC1020MFP : JalrovikStatistics
    {
        public JalrovikFSC1020MFP(PrinterDevice printerDevice) {
            this._printerDevice = printerDevice;
        }

        /// <summary>
        /// Copied and Printed read Total, Color and Mono from three separate OIDs rather than
        /// adding up the parts, so Total is whatever the device reports.
        /// </summary>
        public override void LoadCountersList() 
        {
            Counter counter = new Counter(CounterType.Total);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Copied);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.2.0", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.3", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Printed);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.4.0", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.5", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Scanned);
            counter.Total = SnmpHelper.GetResponseInt32("1.3.6.1.4.1.367.3.2.1.2.17.2.0", _printerDevice);
            // Scanned has a single reading, which is copied into Mono.
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Print);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.3.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

        }

        public override void LoadSuppliesList()
        {
            // i is the row suffix appended to oIDDescriptionInitial. The loop has no fixed bound
            // and ends only through one of its breaks.
            int i = 1;
            while (true)
            {
                Supply supply = new Supply();
                try
                {
                    // Any exception from the read or the text handling ends discovery, and the
                    // supplies added so far are kept.
                    Object obj = SnmpHelper.GetResponse(oIDDescriptionInitial + i.ToString(), _printerDevice);
                    if (obj is String)
                    {
                        supply.Description = obj.ToString();
                        // Both response types get the same character substitutions, so the stored
                        // description does not depend on which type came back.
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã"); 
                    }
                    else if (obj is JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString)
                    {
                        if (obj as JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString != null)
                        {
                            // An OctetString response is converted with hexToString instead of
                            // ToString.
                            supply.Description = hexToString(obj);
                        }
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã"); 
                    }
                }
                catch
                {
                    break;
                }

                // An empty description is the normal stop. For example, if rows 1 to 4 return text
                // and row 5 is empty, four supplies are added and i stops at 5.
                if (supply.Description.Length == 0)
                    break;
                Statistic.AddSupply(_printerDevice, supply);
                i++;
            }

            String colorantKey = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            for (int j = 0; j < _printerDevice.SuppliesList.Count; j++)
            {
                Supply supply = _printerDevice.SuppliesList[j];
                try
                {
                    // Position 0 reads row 1. On success both ColorantIndex and ClientControlID
                    // are set; on failure ColorantIndex falls back to 0 and ClientControlID is
                    // left as it was.
                    supply.ColorantIndex = SnmpHelper.GetResponseInt32(colorantKey + Convert.ToString(j + 1), _printerDevice);
                    supply.ClientControlID = "1.3.6.1.2.1.43.11.1.1.6.1." + Convert.ToString(j + 1);
                }
                catch
                {
                    supply.ColorantIndex = 0;
                }
            }

            String colorantValue = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            for (int j = 0; j < _printerDevice.SuppliesList.Count; j++)
            {
                Supply supply = _printerDevice.SuppliesList[j];
                try
                {
                    // An index of 0, from a failed read or a zero reply, switches to keyword
                    // matching on the description. The tests run in the order black, cyan,
                    // magenta, yellow, waste and the first hit wins, so "Black waste box" becomes
                    // black; text that contains none of these words also becomes black.
                    if (supply.ColorantIndex == 0)
                    {
                        if (supply.Description.ToLower().IndexOf("black") > -1)
                        {
                            supply.ColorantValue = "black";
                            supply.MaxCapacity = 6500;
                        }
                        else if (supply.Description.ToLower().IndexOf("cyan") > -1)
                        {
                            supply.ColorantValue = "cyan";
                            supply.MaxCapacity = 6000;
                        }
                        else if (supply.Description.ToLower().IndexOf("magenta") > -1)
                        {
                            supply.ColorantValue = "magenta";
                            supply.MaxCapacity = 6000;
                        }
                        else if (supply.Description.ToLower().IndexOf("yellow") > -1)
                        {
                            supply.ColorantValue = "yellow";
                            supply.MaxCapacity = 6000;
                        }
                        else if (supply.Description.ToLower().IndexOf("waste") > -1)
                        {
                            supply.ColorantValue = "NoApply";
                        }
                        else
                        {
                            supply.ColorantValue = "black";
                        }
                    }
                    else
                    {
                        // A nonzero index looks up the colorant name by that index, not by list
                        // position.
                        supply.ColorantValue = SnmpHelper.GetResponse(colorantValue + supply.ColorantIndex.ToString(), _printerDevice).ToString();
                        // An empty name at index 1 becomes black; an empty name at any other index
                        // stays empty.
                        if ((supply.ColorantValue == "") && (supply.ColorantIndex == 1))
                        {
                            supply.ColorantValue = "black";
                        }
                    }
                }
                catch
                {
                    // Any exception in this supply's pass sets NoApply, whichever branch was
                    // running.
                    supply.ColorantValue = "NoApply";
                }
            }

            String levelKey = ".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5.";
            String typeKey = ".1.3.6.1.2.1.43.11.1.1.5.1.";

            for (int j = 0; j < _printerDevice.SuppliesList.Count; j++)
            {
                Supply supply = _printerDevice.SuppliesList[j];
                try
                {
                    // The integer reply is cast straight to SupplyType; a failed read defaults to
                    // InkCartridge.
                    supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(typeKey + Convert.ToString(j + 1), _printerDevice);
                }
                catch
                {
                    supply.Type = SupplyType.InkCartridge;
                }

                try
                {
                    supply.Level = SnmpHelper.GetResponseInt32(levelKey + Convert.ToString(j + 1), _printerDevice);
                }
                catch
                {
                    // -999 marks a level that could not be read, and the next line copies it into
                    // StatusRemain just as it copies real levels.
                    supply.Level = -999;
                }

                supply.StatusRemain = supply.Level;
            }

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // This pass runs last. It sets MaxCapacity to -2 for every supply, replacing
                // whatever the colorant pass assigned. Waste collectors, identified by the type
                // read above, instead get MaxCapacity 2 and Level and StatusRemain of -2, which
                // replaces the level just read.
                supply.MaxCapacity = -2;
                if (supply.Type == SupplyType.WasteCollector)
                {
                    supply.MaxCapacity = 2;
                    supply.Level = -2;
                    supply.StatusRemain = -2;
                }
            }
        }

    }
}
