/*
 * Reads counters and supplies for one printer over SNMP and writes the results into the
 * PrinterDevice given to the constructor. LoadCountersList builds five Counter objects, each from
 * one or two integer reads, and hands each one to Statistic.AddCounter. LoadSuppliesList runs four
 * passes in a fixed order. First it discovers supplies by walking description indexes 1, 2, 3…
 * until a read fails or returns empty text. It then fills colorant index, colorant value, and
 * finally capacity, type, level and remaining status for each entry in the device's SuppliesList.
 * The colorant value pass depends on the colorant index read in the pass before it.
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
    /// <summary>
    /// Overrides both load methods without calling the base versions. It uses OIDGeneral,
    /// oIDDescriptionInitial, hexToString and _printerDevice, which it inherits rather than
    /// declares.
    /// </summary>
    public class OkidataC3530 : OkidataStatistics
    {

        #region Constructor
        /// <summary>
        /// Only stores the device; no SNMP read happens until one of the load methods is called.
        /// </summary>
        public OkidataC3530(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        #endregion

        #region Overrides

        #region LoadCountersList
        public override void LoadCountersList()
        {
            #region Total
            Counter counter = new Counter(CounterType.Total);
            // The Total counter takes its total from the general OID and derives mono by
            // subtraction. For example, a total of 1500 and a color reading of 400 give mono 1100.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.140.0", _printerDevice);
            counter.Mono = counter.Total - counter.Color;
            Statistic.AddCounter(_printerDevice, counter);
            #endregion

            #region Total/Color/Mono
            // Here the direction is reversed: color and mono are read separately and the total is
            // their sum.
            counter = new Counter(CounterType.TotalColorMono);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.4.2.1.1.11.0", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.4.2.1.1.12.0", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);
            #endregion

            #region TotalDuePrints
            // The remaining counters carry only a Total value.
            counter = new Counter(CounterType.TotalDuePrints);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.4.2.1.2.10.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
            #endregion

            #region TotalImpPapB
            counter = new Counter(CounterType.TotalImpPapB);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.4.2.1.2.20.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
            #endregion

            #region TotalImpPapC
            counter = new Counter(CounterType.TotalImpPapC);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.4.2.1.3.10.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
            #endregion
        }
        #endregion

        #region LoadSuppliesList

        public override void LoadSuppliesList()
        {
            #region LoadDescription
            // Supply indexes start at 1, so order begins there. It also fixes the position each
            // supply takes in SuppliesList, which the later passes rely on.
            int order = 1;

            while (true)
            {
                Supply supply = new Supply();

                // Any exception from the read ends discovery rather than skipping that index, so
                // no supply after the first failing index is added.
                try
                {
                    object respo = SnmpHelper.GetResponse(oIDDescriptionInitial + order.ToString(), _printerDevice);

                    if ((respo is string))
                    {
                        supply.Description = respo.ToString();
                        // Three single-character substitutions are applied to each description
                        // before it is stored.
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    else if (respo is JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString)
                    {
                        if ((respo as JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString) != null)
                        {
                            // Octet strings are turned into text by hexToString, and the same
                            // substitutions follow.
                            supply.Description = hexToString(respo);
                        }
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                }
                catch
                {
                    break;
                }
                // An empty description is treated as the end of the table and stops the loop
                // without adding that supply.
                if (supply.Description.Length == 0)
                    break;

                Statistic.AddSupply(_printerDevice, supply);
                order++;
            }
            #endregion

            #region LoadSuppliesColorantIndex

            string oId = ".1.3.6.1.2.1.43.11.1.1.3.1.";

            // List position supp is queried at index supp + 1, matching the one-based order used
            // during discovery. A failed read stores 0, which the next pass treats as having no
            // colorant.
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
                    // A colorant index of 0 skips the lookup and stores the marker NoApply.
                    // Otherwise the colorant table is read at that index and its ToString result
                    // is kept as the name.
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
                    // A capacity of 0 is rewritten to -2, and a failed read gives -999, so the
                    // branch below can tell these cases apart.
                    s.MaxCapacity = SnmpHelper.GetResponseInt32(oIDSupplyMaxCapacity + Convert.ToString(supp + 1), _printerDevice);
                    if(s.MaxCapacity == 0)
                    {
                        s.MaxCapacity = -2;
                    } // Mono adjust
                    
                }
                catch                {
                    s.MaxCapacity = -999;
                }
                try
                {
                    // The raw integer is cast straight to SupplyType; a failed read falls back to
                    // Other.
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

                // With capacity -2 and a level of at most 100, the level becomes the remaining
                // value directly: level 35 gives StatusRemain 35. A level of -999 from a failed
                // read also passes the <= 100 test. Every other combination, including capacity
                // -999, goes through CalcStatusSupply.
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
        #endregion

    }
}
