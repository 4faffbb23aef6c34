/*
 * Reads supplies and counters for one printer over SNMP into the PrinterDevice passed to the
 * constructor. Counters come unchanged from the base class, while LoadSuppliesList replaces the
 * base version with four passes run in order. The first pass discovers supplies by walking
 * description indexes from 1 until a read fails or returns empty text. The next passes read
 * colorant index, then colorant name, then capacity, type, level and remaining status for each
 * list entry. Each later pass walks SuppliesList by position and queries index position + 1, so it
 * relies on the order set during discovery.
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
    public class OkidataC9850 : OkidataStatistics
    {

        #region Constructor
        public OkidataC9850(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        #endregion

        #region Overrides
        public override void LoadSuppliesList()
        {
            #region LoadDescription
            // Discovery starts at index 1 and each added supply takes the next position in the
            // list.
            int order = 1;

            while (true)
            {
                Supply supply = new Supply();

                // A failing read ends the whole discovery loop, so supplies at higher indexes are
                // never reached.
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
                // Empty text also ends the loop, and that supply is not added.
                if (supply.Description.Length == 0)
                    break;

                Statistic.AddSupply(_printerDevice, supply);
                order++;
            }
            #endregion

            #region LoadSuppliesColorantIndex

            string oId = ".1.3.6.1.2.1.43.11.1.1.3.1.";

            // A colorant index that cannot be read is stored as 0, which the next pass turns into
            // NoApply.
            for (int supp = 0; supp < _printerDevice.SuppliesList.Count; supp++)
            {
                Supply s = _printerDevice.SuppliesList[supp];

                try
                {
                    s.ColorantIndex = SnmpHelper.GetResponseInt32(oId + Convert.ToString(supp + 1), _printerDevice);
                }
                catch
                {
                    s.ColorantIndex = 0;
                }
            }


            #endregion

            #region LoadSuppliesColorantValue

            oId = ".1.3.6.1.2.1.43.12.1.1.4.1.";

            for (int supp = 0; supp < _printerDevice.SuppliesList.Count; supp++)
            {
                Supply s = _printerDevice.SuppliesList[supp];
                try
                {
                    // The colorant name is looked up with the index read in the previous pass, not
                    // with the list position.
                    if (s.ColorantIndex != 0)
                    {
                        s.ColorantValue = SnmpHelper.GetResponse(oId + s.ColorantIndex.ToString(), _printerDevice).ToString();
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

            string oIDSupplyMaxCapacity = ".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.100.";
            string oIDSupplyLevel = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string oIDSupplyType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            
            for (int supp = 0; supp < _printerDevice.SuppliesList.Count; supp++)
            {
                Supply s = _printerDevice.SuppliesList[supp];

                try
                {
                    // Zero capacity becomes -2 and a failed read becomes -999; both values steer
                    // the status branch below.
                    s.MaxCapacity = SnmpHelper.GetResponseInt32(oIDSupplyMaxCapacity + Convert.ToString(supp + 1), _printerDevice);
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

                // Capacity -2 with a level of at most 100 copies the level into StatusRemain. A
                // level of 60 gives 60, and a failed level of -999 is copied too. Every other case
                // is computed by CalcStatusSupply.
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
        #region LoadCounterList
        public override void LoadCountersList()
        {
            // Counters come unchanged from the base implementation.
            base.LoadCountersList();
        }

        #endregion
    }
}
