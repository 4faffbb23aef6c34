/*
 * Builds the supply list for one printer model in two phases. First it discovers supplies by
 * reading descriptions at rising indexes until a read fails or returns empty text, adding each to
 * the device. It then fills colorant index, control ID and colorant name for each entry from the
 * standard Printer MIB. Second, it overwrites fixed positions: entries 0-3 as toner from the
 * vendor toner table, 4-7 as drums from the vendor drum table, and 8-10 from standard Printer MIB
 * columns. Counters come unchanged from the base class.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.Utils;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    class c5750 : OkidataStatistics
    {
        public c5750(Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            // Device indexes start at 1 while the list is 0-based, hence the i + 1 in the later
            // loops.
            int currentItem = 1;

            string oidColorantIndex, oidColor, oidUnitMaxCapacity, oidLevel;

            while (true)
            {
                Supply supply = new Supply();

                try
                {
                    object result = SnmpHelper.GetResponse(oIDDescriptionInitial + currentItem.ToString(), _printerDevice);

                    if (result is String)
                    {
                        supply.Description = result.ToString();
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    else if (result is OctetString)
                    {
                        if (result as OctetString != null)
                            supply.Description = hexToString(result);

                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                }
                catch
                {
                    // A failed read ends discovery instead of skipping that index, so a gap in the
                    // device table cuts the list short.
                    break;
                }

                // An empty description also marks the end of the table.
                if (supply.Description.Length == 0)
                {
                    break;
                }
                Statistic.AddSupply(_printerDevice, supply);
                currentItem++;
            }

            oidColorantIndex = ".1.3.6.1.2.1.43.11.1.1.3.1.";

            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                var s = _printerDevice.SuppliesList[i];

                // Column 3 of the Printer MIB supplies table is the colorant index, which links
                // the supply to the row of the colorant table read next.
                s.ColorantIndex = SnmpHelper.GetResponseInt32(oidColorantIndex + Convert.ToString(i + 1), _printerDevice);

                s.ClientControlID = oIDDescriptionInitial + Convert.ToString(i + 1);
            }

            oidColor = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                var s = _printerDevice.SuppliesList[i];

                // Index 0 means no colorant applies, so "NoApply" is stored without a network
                // read.
                if (s.ColorantIndex == 0)
                {
                    s.ColorantValue = "NoApply";
                }
                else
                {
                    s.ColorantValue = SnmpHelper.GetResponse(oidColor + s.ColorantIndex.ToString(), _printerDevice).ToString();
                }
            }

            #region  Usando os OIDs de "Printer-Specific MIB Objects (See http://www.oid-info.com/get/1.3.6.1.4.1.2001).(Supports all Okidata printers)"
            oidUnitMaxCapacity = ".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.100.";
            oidLevel = ".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.3.";

            // This assumes discovery found at least eight supplies, because positions 0-7 are
            // indexed without a count check.
            for (int i = 0; i < 4; i++)
            {
                var s = _printerDevice.SuppliesList[i];

                s.MaxCapacity = SnmpHelper.GetResponseInt32(oidUnitMaxCapacity + Convert.ToString(i + 1), _printerDevice);
                s.Unit = 7;
                // Type, Unit and capacity are forced here, whatever discovery returned for these
                // positions.
                s.Type = SupplyType.Toner;



                // Unit is set to 19 before the test, so the Unit != 19 branch never runs and
                // StatusRemain is always the raw level.
                s.Level = SnmpHelper.GetResponseInt32(oidLevel + Convert.ToString(i + 1), _printerDevice);
                if (s.Level == -3)
                    s.Level = -100;


                s.Unit = 19;

                if (s.Unit != 19)
                {
                    if (s.Level > s.MaxCapacity || s.Level < 0)
                    {
                        if (s.Type == SupplyType.WasteToner || s.Description.ToLower().IndexOf("waste") > -1)
                        {
                            s.StatusRemain = -2;
                        }
                        else
                        {
                            s.StatusRemain = 0;
                        }
                    }
                    else
                    {
                        s.CalcStatusSupply();
                    }
                }
                else
                {
                    s.StatusRemain = s.Level;
                }
            }

            for (int i = 0; i <= 3; i++)
            {
                // Entries 4-7 pair with drum rows 1-4 of the vendor table, so list slot i + 4
                // reads row i + 1.
                var s = _printerDevice.SuppliesList[i + 4];

                s.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.4.1.1.4." + Convert.ToString(i + 1), _printerDevice);
                s.Unit = 7;
                s.Type = SupplyType.Drum;
                s.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.4.1.1.3." + Convert.ToString(i + 1), _printerDevice);
                if (s.Level == -3)
                    s.Level = -100;

                s.Unit = 7;
                // Example with MaxCapacity 30000: level 12000 goes to CalcStatusSupply, and so
                // does level -3 (now -100); level -5 or 40000 gives StatusRemain 0.
                if (s.Level > s.MaxCapacity || (s.Level < 0 && s.Level != -100))
                {
                    s.StatusRemain = 0;
                }
                else
                {
                    s.CalcStatusSupply(s.MaxCapacity, s.Level, false);
                }
            }

            // Slots 8-10 are read as far as the list reaches.
            if (_printerDevice.SuppliesList.Count > 7)
            {
                for (int i = 8; i <= 10 && i < _printerDevice.SuppliesList.Count; i++)
                {
                    var s = _printerDevice.SuppliesList[i];

                    s.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1." + Convert.ToString(i + 1), _printerDevice);
                    s.Unit = 7;
                    // The supply type is cast numerically from Printer MIB column 5, so SupplyType
                    // members are matched by integer code.
                    s.Type = (SupplyType)SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.5.1." + Convert.ToString(i + 1), _printerDevice);

                    s.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1." + Convert.ToString(i + 1), _printerDevice);
                    if (s.Level == -3)
                        s.Level = -100;

                    s.Unit = 7;

                    // A waste-toner entry gets -2 for both status and capacity; any other type has
                    // its status computed from capacity and level.
                    if (s.Type != SupplyType.WasteToner)
                    {
                        s.CalcStatusSupply(s.MaxCapacity, s.Level, false);
                    }
                    else
                    {
                        s.StatusRemain = -2;
                        s.MaxCapacity = -2;
                    }

                }
            }

            #endregion
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();
        }
    }
}
