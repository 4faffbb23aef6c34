/*
 * Reads supplies and counters for one printer over SNMP into the PrinterDevice given to the
 * constructor; counters are left to the base class. LoadSuppliesList runs four passes in order,
 * with the table prefixes written inline. First it discovers supplies by walking description
 * indexes from 1 until a read fails or returns empty text. It then reads colorant index, colorant
 * name, and finally capacity, type, level and remaining status for each list position. The later
 * passes query index position + 1, so they depend on the list order created in the first pass.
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
    public class OkidataMC560 : OkidataStatistics
    {

        #region Constructor
        public OkidataMC560 (PrinterDevice printerDevice)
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

                // Any exception stops discovery at this index, so later supplies are skipped.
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
                }
                catch
                {
                    break;
                }
                // Empty text ends discovery without adding that supply.
                if (supply.Description.Length == 0)
                    break;

                Statistic.AddSupply(_printerDevice, supply);
                order++;
            }
            #endregion

            #region LoadSuppliesColorantIndex

            string oId = ".1.3.6.1.2.1.43.11.1.1.3.1.";

            for (int supp = 0; supp < _printerDevice.SuppliesList.Count; supp++)
            {
                Supply s = _printerDevice.SuppliesList[supp];

                try
                {
                    // An unreadable colorant index becomes 0, which the next pass maps to NoApply.
                    s.ColorantIndex = SnmpHelper.GetResponseInt32(oId + Convert.ToString(supp + 1), _printerDevice);
                }
                catch
                {
                    s.ColorantIndex = 0;
                }
            }


            #endregion

            #region LoadSuppliesColorantValue

            for (int supp = 0; supp < _printerDevice.SuppliesList.Count; supp++)
            {
                Supply s = _printerDevice.SuppliesList[supp];
                try
                {
                    // A non-zero index selects the colorant table entry; a zero index or any
                    // failed read leaves NoApply.
                    if (s.ColorantIndex != 0)
                    {
                        s.ColorantValue = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.12.1.1.4.1." + s.ColorantIndex.ToString(), _printerDevice).ToString();
                    }
                    else
                    {
                        s.ColorantValue = "NoApply";
                    }
                }
                catch
                {
                    s.ColorantValue = "NoApply";
                }
            }
            #endregion
                        
            #region LoadMaxCapacity/Type/Level
            
            for (int supp = 0; supp < _printerDevice.SuppliesList.Count; supp++)
            {
                Supply s = _printerDevice.SuppliesList[supp];

                try
                {
                    // A capacity read of 0 becomes -2 and a failed read becomes -999, and the
                    // branch at the end of the loop tests for -2.
                    s.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.100." + Convert.ToString(supp + 1), _printerDevice);
                    if (s.MaxCapacity == 0)
                    {
                        s.MaxCapacity = -2;
                    } // Mono adjust
                }
                catch
                {
                    s.MaxCapacity = -999;
                }
                try
                {
                    // The integer is cast directly to SupplyType, falling back to Other when the
                    // read fails.
                    s.Type = (SupplyType)SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.5.1." + Convert.ToString(supp + 1), _printerDevice);
                }
                catch
                {
                    s.Type = SupplyType.Other;
                }
                try
                {
                    s.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1." + Convert.ToString(supp + 1), _printerDevice);

                }
                catch
                {
                    s.Level = -999;
                }

                // With capacity -2 and a level of at most 100, the level is used as is (level 20
                // gives StatusRemain 20). Otherwise CalcStatusSupply derives the value.
                if (s.MaxCapacity == -2 && s.Level <= 100) // The printer doesn't inform the max capacity of paper.
                {
                    s.StatusRemain = s.Level;
                }
                else // Using the MaxCapacity and Level to calculate.
                {
                    s.CalcStatusSupply();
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
