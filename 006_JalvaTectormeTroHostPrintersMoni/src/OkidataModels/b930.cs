/*
 * Reads two fixed supplies, one black toner and one drum, from vendor-specific SNMP OIDs and
 * registers each with Statistic.AddSupply; counters are left to the base Okidata logic. Each
 * supply is built in its own try block, whose empty catch drops only that supply, so a failed
 * toner read does not stop the drum from being added. Both supplies use the same level rule: a
 * reported -3 becomes -100, and StatusRemain copies the level unless it is out of range.
 */
using System;
using System.Net.NetworkInformation;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System.Net.Security;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.Utils;
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    class b930 : OkidataStatistics
    {
        #region "Constructors"

        public b930(Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        #endregion

        #region "Methods"

        public override void LoadSuppliesList()
        {
            Supply supply = new Supply(SupplyType.Toner);
            try
            {
                // The description may arrive as a plain string or as an OctetString; the
                // OctetString goes through hexToString before the character substitutions.
                object result = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice);

                if (result is String)
                {
                    supply.Description = result.ToString();
                    // Replaces "?" and "‡" with "ç", and "Æ" with "ã", in the received text.
                    supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                }
                else if (result is OctetString)
                {
                    if (result as OctetString != null)
                        supply.Description = hexToString(result);

                    supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                }

                supply.ClientControlID = ".1.3.6.1.2.1.43.11.1.1.6.1.1";
                supply.ColorantValue = "black";
                supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.100.1", _printerDevice);
                supply.Unit = 7;
                supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.3.1", _printerDevice);
                
                // -3 is stored as the marker -100, which the range check below lets through
                // instead of zeroing.
                if (supply.Level == -3)
                {
                    supply.Level = -100;
                }

                

                // Example with MaxCapacity 100: level 45 gives StatusRemain 45, level -3 gives
                // -100, and level -1 or 120 gives 0.
                if (supply.Level > supply.MaxCapacity || (supply.Level < 0 && supply.Level != -100))
                {
                    supply.StatusRemain = 0;

                }
                else
                {
                    supply.StatusRemain = supply.Level;
                }

                Statistic.AddSupply(_printerDevice, supply);
            }
            catch
            {
            }

            //INIT SUPPLY 2 DRUM
            supply = new Supply(SupplyType.Drum);
            try
            {
               
                supply.Description = "Drum";
                supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                supply.ClientControlID = ".1.3.6.1.2.1.43.11.1.1.6.1.2";
                supply.ColorantValue = "NoApply";
                // Drum capacity comes from the 100.4 table, while its level comes from column 4 of
                // the 100.3 table.
                supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.4.1.1.4.1", _printerDevice);
                supply.Unit = 19;
                supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.4.1", _printerDevice);
                if (supply.Level == -3)
                {
                    supply.Level = -100;
                }
                if (supply.Level > supply.MaxCapacity || (supply.Level < 0 && supply.Level != -100))
                {
                    supply.StatusRemain = 0;
                }
                else
                {
                    supply.StatusRemain = supply.Level;
                }

                Statistic.AddSupply(_printerDevice, supply);
            }
            catch
            {
            }
        }

        /// <summary>
        /// This model has no counter handling of its own and defers to OkidataStatistics.
        /// </summary>
        public override void LoadCountersList()
        {
            base.LoadCountersList();
        }

        #endregion
    }
}
