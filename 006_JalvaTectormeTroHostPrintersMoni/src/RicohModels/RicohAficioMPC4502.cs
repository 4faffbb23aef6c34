/*
 * Takes counters from Ricoh4503 and builds the supply list itself by walking SNMP indices. A first
 * pass reads descriptions from index 1 upward until a read fails or comes back empty, adding one
 * supply for each hit. Later passes treat each list position x as device index x + 1 and fill in
 * the colorant index and name, capacity, unit, type and level. When the device gives colorant
 * index 0, the colorant name is guessed from keywords in the description.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    using tormeTro.Host.Business;
    using tormeTro.Host.Business.Supplies;
    using System;
    using System.Collections.Generic;

    internal class RicohAficioMPC4502 : RicohStatistics
    {
        public RicohAficioMPC4502(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            new Ricoh4503(_printerDevice).LoadCountersList();
        }
        public override void LoadSuppliesList()
        {
            // The list is created if it is absent, so the loops below have a list to index.
            if (_printerDevice.SuppliesList == null)
            {
                this._printerDevice.SuppliesList = new List<Supply>();
            }

            int i = 1;
            // The loop probes indices 1, 2, 3 and onward. It ends on the first exception or empty
            // description, so a gap in the device's numbering ends the walk.
            while (true)
            {
                Supply supply = new Supply();
                try
                {
                    Object res = SnmpHelper.GetResponse(this.oIDDescriptionInitial + i.ToString(), this._printerDevice);
                    // A plain string reply is used as it is, while an OctetString is converted
                    // with hexToString. Both then get the same character substitutions.
                    if(res is System.String)
                    {
                        supply.Description = (string)res;
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }else
                        if(res is JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString)
                        {
                            if ((JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString)res != null)
                            {
                                supply.Description = this.hexToString(res);
                            }
                            supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                        }
                }
                catch
                {
                    break;
                }
                if (supply.Description.Length == 0)
                    break;
                Statistic.AddSupply(_printerDevice, supply);
                i++;
            }


            string detailColorBase = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            // List position x is queried as index x + 1. The list must therefore hold only the
            // supplies added above, in probe order.
            for (int x = 0; x < _printerDevice.SuppliesList.Count; x++)
            {
                Supply supply = _printerDevice.SuppliesList[x];
                supply.ColorantIndex = SnmpHelper.GetResponseInt32(detailColorBase + System.Convert.ToString(x + 1), _printerDevice);
                // ClientControlID is stored as an OID string without the leading dot used in the
                // queries.
                supply.ClientControlID = "1.3.6.1.2.1.43.11.1.1.6.1." + System.Convert.ToString(x + 1);
            }

            string colorantBase = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            for (int x = 0; x < _printerDevice.SuppliesList.Count; x++)
            {
                Supply supply = _printerDevice.SuppliesList[x];
                // With colorant index 0, no lookup is made. The name comes from English, Spanish
                // or Portuguese words in the description, checked for black, cyan, magenta and
                // yellow in that order, and NoApply is used when none match.
                if (supply.ColorantIndex == 0)
                {
                    if (supply.Description.ToLower().IndexOf("black") > -1 || supply.Description.ToLower().Contains("negro") || supply.Description.ToLower().Contains("preto"))
                        supply.ColorantValue = "black";
                    else
                        if (supply.Description.ToLower().IndexOf("cyan") > -1 || supply.Description.ToLower().Contains("ciano"))
                            supply.ColorantValue = "cyan";
                        else
                            if (supply.Description.ToLower().IndexOf("magenta") > -1)
                                supply.ColorantValue = "magenta";
                            else
                                if (supply.Description.ToLower().IndexOf("yellow") > -1 || supply.Description.ToLower().Contains("amarillo") || supply.Description.ToLower().Contains("amarelo"))
                                    supply.ColorantValue = "yellow";
                                else
                                    supply.ColorantValue = "NoApply";
                }
                else
                {
                    // A failed lookup is swallowed, and ColorantValue stays as it was.
                    try
                    {
                        supply.ColorantValue = SnmpHelper.GetResponse(colorantBase + supply.ColorantIndex.ToString(), _printerDevice).ToString();
                    }
                    catch
                    {

                    }
                }
            }

            // Pega a capacidade máxima
            string baseFirmware = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string baseState = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string baseType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string baseUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            // The unit and level reads feed the status calculation, so each one is read before the
            // status is set.
            for (int f = 0; f < _printerDevice.SuppliesList.Count; f++)
            {
                Supply supply = _printerDevice.SuppliesList[f];
                supply.MaxCapacity = SnmpHelper.GetResponseInt32(baseFirmware + System.Convert.ToString(f + 1), _printerDevice);
                supply.Unit = SnmpHelper.GetResponseInt32(baseUnit + System.Convert.ToString(f + 1), _printerDevice);
                // For unit 19, MaxCapacity is forced to -2 and StatusRemain copies Level instead
                // of being calculated. For example, Level 40 gives StatusRemain 40.
                if (supply.Unit == 19)
                {
                    supply.MaxCapacity = -2;
                }
                supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(baseType + System.Convert.ToString(f + 1), _printerDevice);
                supply.Level = SnmpHelper.GetResponseInt32(baseState + System.Convert.ToString(f + 1), _printerDevice);                                
                // CalcStatusSupply runs only for other units, and only after MaxCapacity and Level
                // have been set.
                if(supply.Unit != 19)
                    supply.CalcStatusSupply();
                else
                    supply.StatusRemain = supply.Level;
                // Any model name containing "series printer", in any letter case, replaces the
                // calculated status with the raw Level.
                if (_printerDevice.Model.ToLower().IndexOf("series printer") > -1)
                {
                    supply.StatusRemain = supply.Level;
                }
            }
        }
    }
}
