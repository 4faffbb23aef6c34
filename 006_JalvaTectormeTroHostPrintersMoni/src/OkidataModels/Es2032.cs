/*
 * Discovers this model's supplies by walking an indexed description OID until it stops answering.
 * Three further passes over the device's supply list then fill in colourant, capacity, type and
 * level. Vendor OIDs are tried first, and standard Printer MIB columns act as fallbacks when the
 * vendor value is zero, negative or -999. Raw levels are then turned into StatusRemain. Counters
 * come unchanged from the base class.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    public class Es2032 : OkidataStatistics
    {
        public Es2032(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            bool isValidToken = false;

            var countControl = 1;
            // The loop ends at the first index whose request throws or whose description is empty.
            // Each accepted supply is added in index order, starting at countControl 1.
            while (isValidToken == false)
            {
                Supply objSupply = new Supply();

                try
                {
                    var response = SnmpHelper.GetResponse(this.oIDDescriptionInitial + countControl.ToString(),
                        this._printerDevice);

                    // Plain string responses are used directly, while OctetString responses go
                    // through hexToString. Both then get the same character substitutions to ç and
                    // ã.
                    if (response is string)
                    {
                        objSupply.Description = response.ToString();
                        objSupply.Description = objSupply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    else if (response is JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString)
                    {
                        if (response as JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString != null)
                        {
                            objSupply.Description = this.hexToString(response);
                        }
                        objSupply.Description = objSupply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                        

                }
                catch 
                {
                    break;
                }

                if (objSupply.Description.Length == 0)
                {
                    break;
                }
                else
                {
                    Statistic.AddSupply(_printerDevice, objSupply);
                    countControl = countControl + 1;
                }
            }

            // Every later pass maps list position i to SNMP row i + 1, so position 0 is row 1. It
            // relies on the supply list holding exactly the entries added above, in that order. A
            // failed colourant query leaves ColorantIndex at 0.
            string vOIDColorantIndexTag = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            for (int i = 0; i < this._printerDevice.SuppliesList.Count; i++)
            {
                Supply objSupply = this._printerDevice.SuppliesList[i];
                try
                {
                    objSupply.ColorantIndex = SnmpHelper.GetResponseInt32(vOIDColorantIndexTag + Convert.ToString(i + 1),
                        this._printerDevice);
                }
                catch
                {
                    objSupply.ColorantIndex = 0;
                }
                objSupply.ClientControlID = this.oIDDescriptionInitial + Convert.ToString((i + 1));
            }

            string vOIDColorantValueTag = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            for (int i = 0; i < this._printerDevice.SuppliesList.Count; i++)
            {
                Supply objSupply = this._printerDevice.SuppliesList[i];

                // An index of 0 skips the colourant query and stores the literal NoApply.
                if (objSupply.ColorantIndex == 0)
                {
                    objSupply.ColorantValue = "NoApply";
                }
                else
                {
                    objSupply.ColorantValue =
                        SnmpHelper.GetResponse(vOIDColorantValueTag + objSupply.ColorantIndex.ToString(),
                            this._printerDevice)
                            .ToString();
                }
            }

            string vOIDMaxCapacity = ".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.100.";
            string vOIDLevelStatus = ".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.3.";
            string vOIDLevelUnit = ".1.3.6.1.2.1.43.11.1.1.5.1.";

            for (int i = 0; i < this._printerDevice.SuppliesList.Count; i++)
            {
                Supply objSupply = this._printerDevice.SuppliesList[i];

                // Capacity comes from the vendor column first. A result of 0 or less switches to
                // the standard Printer MIB max-capacity column. The Unit set here is overwritten
                // by the level step below.
                objSupply.MaxCapacity = SnmpHelper.GetResponseInt32(vOIDMaxCapacity + Convert.ToString((i + 1)), this._printerDevice);
                objSupply.Unit = 7;

                if (objSupply.MaxCapacity <= 0)
                {
                    objSupply.MaxCapacity =
                        SnmpHelper.GetResponseInt32(
                            ".1.3.6.1.2.1.43.11.1.1.8.1." + Convert.ToString((i + 1)), this._printerDevice);
                    objSupply.Unit = 19;
                }

                // The integer from this column is cast directly to SupplyType.
                objSupply.Type =
                    (SupplyType)
                    SnmpHelper.GetResponseInt32(vOIDLevelUnit + Convert.ToString((i + 1)), this._printerDevice);

                // A level of -3 becomes -100, both here and after the fallback. A vendor level of
                // -999 switches to the standard level column and sets Unit to 7; otherwise Unit
                // stays 19.
                objSupply.Level = SnmpHelper.GetResponseInt32(vOIDLevelStatus + Convert.ToString((i + 1)), this._printerDevice);
                if (objSupply.Level == -3)
                {
                    objSupply.Level = -100;
                }

                objSupply.Unit = 19;

                if (objSupply.Level == -999)
                {
                    objSupply.Level = SnmpHelper.GetResponseInt32(
                        ".1.3.6.1.2.1.43.11.1.1.9.1." + Convert.ToString(i + 1), this._printerDevice);

                    if (objSupply.Level == -3)
                    {
                        objSupply.Level = -100;
                    }
                    objSupply.Unit = 7;
                }

                // Negative or over-capacity levels keep only -1, -2 and -100 as StatusRemain, and
                // any other value becomes 0. For example, level 150 with capacity 100 gives 0. In
                // range, drums and waste containers go through CalcStatusSupply, and other types
                // store the raw level, so level 40 of capacity 100 gives 40.
                if (objSupply.Level > objSupply.MaxCapacity || objSupply.Level < 0)
                {
                    if (objSupply.Level == -1 ||
                        objSupply.Level == -2 ||
                        objSupply.Level == -100)
                    {
                        objSupply.StatusRemain = objSupply.Level;
                    }
                    else
                    {
                        objSupply.StatusRemain = 0;
                    }

                }
                else
                {
                    if (objSupply.Type == SupplyType.Drum)
                    {
                        objSupply.CalcStatusSupply();
                    }
                    else if (objSupply.Type == SupplyType.WasteToner || objSupply.Type == SupplyType.WasteInk)
                    {
                        objSupply.CalcStatusSupply(objSupply.MaxCapacity, objSupply.Level, false);
                    }
                    else
                    {
                        objSupply.StatusRemain = objSupply.Level;
                    }
                }
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();
        }
    }
}
