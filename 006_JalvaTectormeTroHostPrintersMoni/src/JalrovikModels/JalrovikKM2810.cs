/*
 * Supplies are read from the device's supply table row by row over SNMP, and counters are left to
 * JalrovikKM1820. Supplies are built in four passes: a walk that adds one Supply per description
 * row, then three passes over SuppliesList. These set the colorant index, then the colour name,
 * then capacity, unit, type, level and status. Each later pass pairs list position p with SNMP row
 * p+1, so it depends on SuppliesList holding the walked supplies in walk order from row 1. The
 * colour pass must come before the last pass, whose black-toner naming reads ColorantValue.
 */
using System;
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    public class JalrovikKM2810 : JalrovikStatistics
    {
        public JalrovikKM2810(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }
        #region "cartuchos/tonners"
        /// <summary>
        /// No counters are read here; a new JalrovikKM1820 over the same device does all the
        /// counter work.
        /// </summary>
        public override void LoadCountersList()
        {
            (new JalrovikKM1820(_printerDevice)).LoadCountersList();
        }


        public override void LoadSuppliesList()
        {
            // Rows are one-based, so the walk starts at 1.
            int i = 1;

            while (true)
            {
                Supply supply = new Supply();
                // Any exception while reading or cleaning the description ends the walk. The
                // Supply built in that iteration is then dropped without being added.
                try
                {
                    object temp = SnmpHelper.GetResponse(oIDDescriptionInitial + i, _printerDevice);

                    if (temp is string)
                    {
                        supply.Description = temp.ToString();
                        // Three characters in the description are replaced with "ç" or "ã".
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    else if (temp is JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString)
                    {
                        if (temp as JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString != null)
                        {
                            // OctetString answers are turned into text by the inherited
                            // hexToString, and then get the same character replacement.
                            supply.Description = hexToString(temp);
                        }
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                }
                catch
                {
                    break;
                }
                // A blank description ends the walk only when the row after it, i+1, also reads
                // empty in the colorant-index branch. Otherwise the blank supply is added and the
                // walk goes on.
                if (supply.Description.Length == 0 && SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.3.1." + Convert.ToString(i + 1), _printerDevice).ToString() == "")
                    break;
                Statistic.AddSupply(_printerDevice, supply);
                i++;
            }



            //Descobrindo cor do suprimento
            string colorantIndexOid = ".1.3.6.1.2.1.43.11.1.1.3.1.";

            // List position i2 is mapped to row i2+1. ClientControlID is set only when the index
            // read succeeds. A failed read sets ColorantIndex to 0, which sends the supply to the
            // keyword guess in the next pass.
            for (int i2 = 0; i2 < _printerDevice.SuppliesList.Count; i2++)
            {
                Supply s = _printerDevice.SuppliesList[i2];
                try
                {
                    s.ColorantIndex = SnmpHelper.GetResponseInt32(colorantIndexOid + Convert.ToString(i2 + 1), _printerDevice);
                    s.ClientControlID = "1.3.6.1.2.1.43.11.1.1.6.1." + Convert.ToString(i2 + 1);
                }
                catch
                {
                    s.ColorantIndex = 0;
                }
            }

            string colorantValueOid = ".1.3.6.1.2.1.43.12.1.1.4.1.";

            for (int i3 = 0; i3 < _printerDevice.SuppliesList.Count; i3++)
            {
                Supply s = _printerDevice.SuppliesList[i3];
                try
                {
                    // With no colorant index, the colour is guessed from the description in the
                    // order black, cyan, magenta, yellow, so "Black/Cyan" becomes black. A
                    // description with none of these words becomes NoApply if it contains "waste",
                    // and black otherwise.
                    if (s.ColorantIndex == 0)
                    {
                        if (s.Description.ToLower().IndexOf("black") > -1)
                            s.ColorantValue = "black";
                        else if (s.Description.ToLower().IndexOf("cyan") > -1)
                            s.ColorantValue = "cyan";
                        else if (s.Description.ToLower().IndexOf("magenta") > -1)
                            s.ColorantValue = "magenta";
                        else if (s.Description.ToLower().IndexOf("yellow") > -1)
                            s.ColorantValue = "yellow";
                        else
                        {
                            if (s.Description.ToLower().IndexOf("waste") > -1)
                                s.ColorantValue = "NoApply";
                            else
                                s.ColorantValue = "black";
                        }
                    }
                    else
                    {
                        try
                        {
                            // The name is read from the colorant row that the index points to, not
                            // from the supply's own row. An empty answer for index 1 is taken as
                            // black, and a failed read leaves ColorantValue unchanged.
                            s.ColorantValue = SnmpHelper.GetResponse(colorantValueOid + s.ColorantIndex.ToString(), _printerDevice).ToString();
                            if (s.ColorantValue == "" && s.ColorantIndex == 1)
                                s.ColorantValue = "black";
                        }
                        catch
                        {
                        }

                    }
                }
                catch
                {
                    // Reached when the description-based guess throws; the supply then gets
                    // NoApply.
                    s.ColorantValue = "NoApply";
                }
            }



            string maxCapacityOid = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string levelOid = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string suppylTypeOid = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string unitOidTemp = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            for (int i4 = 0; i4 < _printerDevice.SuppliesList.Count; i4++)
            {
                Supply s = _printerDevice.SuppliesList[i4];

                try
                {
                    s.MaxCapacity = SnmpHelper.GetResponseInt32(maxCapacityOid + Convert.ToString(i4 + 1), _printerDevice);
                    s.Unit = SnmpHelper.GetResponseInt32(unitOidTemp + Convert.ToString(i4 + 1), _printerDevice);
                    // A unit of 19 sets the capacity to -2, and a failure of either read sets it
                    // to -999.
                    if (s.Unit == 19)
                        s.MaxCapacity = -2;

                }
                catch
                {
                    s.MaxCapacity = -999;
                }
                try
                {
                    // The raw integer is cast directly to SupplyType, and a failed read gives
                    // Unknown.
                    s.Type = (SupplyType)SnmpHelper.GetResponseInt32(suppylTypeOid + Convert.ToString(i4 + 1), _printerDevice);
                }
                catch
                {
                    s.Type = SupplyType.Unknown;
                }
                try
                {

                    s.Level = SnmpHelper.GetResponseInt32(levelOid + Convert.ToString(i4 + 1), _printerDevice);
                }
                catch
                {
                    s.Level = -999;
                }

                // For unit 19 the raw level becomes StatusRemain directly; any other unit value
                // goes through CalcStatusSupply.
                if (s.Unit != 19)
                    s.CalcStatusSupply();
                else
                    s.StatusRemain = s.Level;
                //Acerto temporario para reconhecer o suprimento black
                if (s.Description.Trim() == "" && s.Type == SupplyType.Toner && s.ColorantValue == "black")
                    s.Description = "Toner Black";
            }


        }
        #endregion
    }

}
