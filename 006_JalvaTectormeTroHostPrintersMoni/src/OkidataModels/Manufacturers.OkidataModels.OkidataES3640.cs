/*
 * Reads supplies and counters for one printer over SNMP into the PrinterDevice given to the
 * constructor, leaving counters to the base class. Its supply loader derives ColorantValue from
 * words in each description instead of reading colorant tables, and it also reads a Unit for each
 * supply. Remaining status is then chosen in layers. Unit 7 uses CalcStatusSupply and Unit 19
 * copies the level. A capacity of -2 with a level of at most 100 then overrides either result with
 * the level.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
#region SNMP3INCLUDE
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
#endregion


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    public class OkidataES3640 : OkidataStatistics
    {

        #region Constructor
        public OkidataES3640 (PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        #endregion

        #region Overrides

        #region LoadSuppliesList
        public override void LoadSuppliesList()
        {
            #region LoadDescription
            int order = 1;

            while (true)
            {
                Supply supply = new Supply();

                try
                {
                    object respo = SnmpHelper.GetResponse(oIDDescriptionInitial + order.ToString(), _printerDevice);
                    if ((respo is string))
                    {
                        supply.Description = respo.ToString();
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    else if (respo is JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString)
                    {
                        if ((respo as JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString) != null)
                        {
                            supply.Description = hexToString(respo);
                        }
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    // Colorant names are matched as substrings of the lowercased description, in a
                    // fixed order and in several languages; a description containing magenta gives
                    // Magenta. Because order matters, text containing both cyan and black is
                    // labelled Cyan, and text that matches none of them gets the marker on the
                    // else branch.
                    if (supply.Description.ToLower().IndexOf("cyan") > -1 || supply.Description.ToLower().IndexOf("ciano") > -1)
                        supply.ColorantValue = "Cyan";
                    else if (supply.Description.ToLower().IndexOf("magenta") > -1)
                        supply.ColorantValue = "Magenta";
                    else if (supply.Description.ToLower().IndexOf("yellow") > -1 || supply.Description.ToLower().IndexOf("amarelo") > -1 || supply.Description.ToLower().IndexOf("amarillo") > -1)
                        supply.ColorantValue = "Yellow";
                    else if (supply.Description.ToLower().IndexOf("black") > -1 || supply.Description.ToLower().IndexOf("preto") > -1 || supply.Description.ToLower().IndexOf("negro") > -1)
                        supply.ColorantValue = "Black";
                    else
                        supply.ColorantValue = "NoAplly";
                }
                catch
                {
                    break;
                }
                // An empty description stops discovery, and that supply is not added.
                if (supply.Description.Length == 0)
                    break;

                Statistic.AddSupply(_printerDevice, supply);
                order++;
            }
            #endregion
            #region LoadMaxCapacity/Type/Level

            string oIDSupplyMaxCapacity = ".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.100.";
            string oIDSupplyLevel = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string oIDSupplyType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string oIDSupplyUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";

            // Position supp is queried at index supp + 1, the same one-based index discovery used
            // for that entry.
            for (int supp = 0; supp < _printerDevice.SuppliesList.Count; supp++)
            {
                Supply s = _printerDevice.SuppliesList[supp];

                try
                {
                    s.MaxCapacity = SnmpHelper.GetResponseInt32(oIDSupplyMaxCapacity + Convert.ToString(supp + 1), _printerDevice);
                    if (s.MaxCapacity == 0)
                    {
                        s.MaxCapacity = -2;
                    } // Mono adjust
                }
                catch
                {
                    // The fallback prefix is written into the loop's shared variable. After the
                    // first failure, every later supply in this loop reads capacity from the
                    // fallback OID on its first try, and capacity becomes -999 only if that read
                    // also fails.
                    oIDSupplyMaxCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1."; // An extra fix for some devices.
                    try
                    {
                        s.MaxCapacity = SnmpHelper.GetResponseInt32(oIDSupplyMaxCapacity + Convert.ToString(supp + 1), _printerDevice);
                        if (s.MaxCapacity == 0)
                        {
                            s.MaxCapacity = -2;
                        } 
                    }
                    catch
                    {
                        s.MaxCapacity = -999;
                    }


                }
                try
                {
                    s.Type = (SupplyType)SnmpHelper.GetResponseInt32(oIDSupplyType + Convert.ToString(supp + 1), _printerDevice);
                }
                catch
                {
                    s.Type = SupplyType.Other;
                }
                try
                {
                    s.Level = SnmpHelper.GetResponseInt32(oIDSupplyLevel + Convert.ToString(supp + 1), _printerDevice);
                }
                catch
                {
                    s.Level = -999;
                }
                try
                {
                    // Unit is read last because the status choice below depends on it.
                    s.Unit = SnmpHelper.GetResponseInt32(oIDSupplyUnit + Convert.ToString(supp + 1), _printerDevice);
                }
                catch
                {
                    s.Unit = 19; //It doesn't matter its value, just need to be different of 7. As Done before.
                }

                // Units other than 7 and 19 leave StatusRemain unset here unless the capacity rule
                // below applies.
                if (s.Unit == 7) 
                {
                    s.CalcStatusSupply();
                }

                if(s.Unit == 19)
                {
                    s.StatusRemain = s.Level;
                }
                
                // This check runs after the unit rules and overwrites their result. For example,
                // Unit 7 with capacity -2 and level 40 first goes through CalcStatusSupply and
                // then ends with StatusRemain 40.
                if (s.MaxCapacity == -2 && s.Level <= 100) // The printer doesn't inform the max capacity of paper.
                {
                    s.StatusRemain = s.Level;
                }
            }

            #endregion

        }

        #endregion

        #region LoadCountersList
        public override void LoadCountersList()
        {
            // Counters come unchanged from the base implementation.
            base.LoadCountersList();
        }
        #endregion
        #endregion

    }
}
