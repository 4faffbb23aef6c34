/*
 * Reports counters and supplies for one printer model using SNMP alone. Counting is handed to
 * HPOfficeJet8600 for the same device. LoadSuppliesList walks the supply description rows, then
 * fills colorant, max capacity, type and level by row number, and finally computes each supply's
 * status before overwriting its capacity.
 */
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPOfficejetPro251dw : HPStatistics
    {
        public HPOfficejetPro251dw(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            // Builds a new HPOfficeJet8600 on this same device and calls its LoadCountersList;
            // this class adds no counters of its own.
            new HPOfficeJet8600(_printerDevice).LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            // Rows are read from 1 upward until a query throws or returns an empty description,
            // and each row becomes a supply in that order.
            int num = 1;
            while (true)
            {
                Supply supply = new Supply();
                try
                {
                    object response = SnmpHelper.GetResponse(oIDDescriptionInitial + num.ToString(), _printerDevice);
                    if (response is string)
                    {
                        supply.Description = response.ToString();
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    else if (response is OctetString)
                    {
                        if (response as OctetString != (OctetString)null)
                        {
                            supply.Description = hexToString(response);
                        }
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                }
                catch
                {
                    break;
                }
                if (supply.Description.Length == 0)
                {
                    break;
                }
                Statistic.AddSupply(_printerDevice, supply);
                num++;
            }
            // Position i in SuppliesList is mapped to table row i + 1 for the colorant index and
            // ClientControlID.
            string str = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply supply2 = _printerDevice.SuppliesList[i];
                supply2.ColorantIndex = SnmpHelper.GetResponseInt32(str + Convert.ToString(i + 1), _printerDevice);
                supply2.ClientControlID = "1.3.6.1.2.1.43.11.1.1.6.1." + Convert.ToString(i + 1);
            }
            string str2 = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            for (int j = 0; j < _printerDevice.SuppliesList.Count; j++)
            {
                Supply supply3 = _printerDevice.SuppliesList[j];
                // Index 0 falls back to keywords in the description, and the first match wins. A
                // nonzero index stores the colorant table value as returned, neither trimmed nor
                // mapped to the fixed names. A failed query leaves ColorantValue as it was.
                if (supply3.ColorantIndex == 0)
                {
                    if (supply3.Description.ToLower().IndexOf("black") > -1 || supply3.Description.ToLower().Contains("negro") || supply3.Description.ToLower().Contains("preto"))
                    {
                        supply3.ColorantValue = "black";
                    }
                    else if (supply3.Description.ToLower().IndexOf("cyan") > -1 || supply3.Description.ToLower().Contains("ciano"))
                    {
                        supply3.ColorantValue = "cyan";
                    }
                    else if (supply3.Description.ToLower().IndexOf("magenta") > -1)
                    {
                        supply3.ColorantValue = "magenta";
                    }
                    else if (supply3.Description.ToLower().IndexOf("yellow") > -1 || supply3.Description.ToLower().Contains("amarillo") || supply3.Description.ToLower().Contains("amarelo"))
                    {
                        supply3.ColorantValue = "yellow";
                    }
                    else
                    {
                        supply3.ColorantValue = "NoApply";
                    }
                }
                else
                {
                    try
                    {
                        supply3.ColorantValue = SnmpHelper.GetResponse(str2 + supply3.ColorantIndex.ToString(), _printerDevice).ToString();
                    }
                    catch
                    {
                    }
                }
            }
            string str3 = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string str4 = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string str5 = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            // No unit column is read here, so every supply goes through CalcStatusSupply below.
            for (int k = 0; k < _printerDevice.SuppliesList.Count; k++)
            {
                Supply supply4 = _printerDevice.SuppliesList[k];
                supply4.MaxCapacity = SnmpHelper.GetResponseInt32(str3 + Convert.ToString(k + 1), _printerDevice);
                supply4.Type = (SupplyType)SnmpHelper.GetResponseInt32(str5 + Convert.ToString(k + 1), _printerDevice);
                supply4.Level = SnmpHelper.GetResponseInt32(str4 + Convert.ToString(k + 1), _printerDevice);
            }
            foreach (Supply suppliesList in _printerDevice.SuppliesList)
            {
                // Status is computed from the SNMP capacity and level first, and only afterwards
                // is MaxCapacity set to -2; swapping these two lines would feed -2 into the
                // calculation.
                suppliesList.CalcStatusSupply();
                suppliesList.MaxCapacity = -2;
            }
        }
    }
}
