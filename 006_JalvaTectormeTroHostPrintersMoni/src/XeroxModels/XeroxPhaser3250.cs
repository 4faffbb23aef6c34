/*
 * Reads supplies and counters for a device from fixed SNMP OIDs. LoadSuppliesList fetches
 * descriptions by row index and passes each one to Statistic.AddSupply. It then walks
 * _printerDevice.SuppliesList twice: once to fill colorant, capacity, unit, type, level and index
 * using the list position as the row index, and once to split a "s/n:crum" serial out of the
 * description. LoadCountersList adds a Life counter and a Print counter whose total is the sum of
 * its mono and colour reads.
 */
using System;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Counters;
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxPhaser3250 : XeroxStatistics
    {
        public XeroxPhaser3250(PrinterDevice pd) { _printerDevice = pd; }

        public override void LoadSuppliesList()
        {
            string _oidFirstPosition = oIDDescriptionInitial;
            int _index = 1;
            while (true)
            {
                Supply tmpSupply = new Supply();
                try
                {
                    // Row indexes start at 1 and rise by one. The loop stops at the first read
                    // that throws or at an empty description.
                    object response = SnmpHelper.GetResponse(_oidFirstPosition + _index.ToString(), _printerDevice);
                    if (response is string)
                    {
                        tmpSupply.Description = response.ToString();
                        //Correção de "?"
                        tmpSupply.Description = tmpSupply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    else if (response is OctetString)
                    {
                        if (response as OctetString != null)
                        {
                            tmpSupply.Description = hexToString(response);
                        }

                        //Correção de "?"
                        tmpSupply.Description = tmpSupply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                }
                catch
                {
                    break;
                }

                if (tmpSupply.Description.Length == 0) { break; }
                Statistic.AddSupply(_printerDevice, tmpSupply);
                _index++;
            }
            // Todos os suprimentos devem ser trocados segundo relatorio de referencia, unit full (used), - sem permissão para ler o valor.
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply tmpSupply = _printerDevice.SuppliesList[i];
                tmpSupply.ClientControlID = _oidFirstPosition + Convert.ToString(i + 1);
                try
                {
                    // Toner entries get fixed values and MaxCapacity -2 without asking the device
                    // for type and unit. If a read throws, the fields set before it are kept and
                    // the loop moves on.
                    if (tmpSupply.Description.ToLower().IndexOf("toner") > -1)
                    {
                        tmpSupply.ColorantValue = "black";
                        tmpSupply.MaxCapacity = -2;
                        tmpSupply.Unit = 19;
                        tmpSupply.Type = SupplyType.Toner;
                        tmpSupply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1." + Convert.ToString(i + 1), _printerDevice);
                        tmpSupply.StatusRemain = tmpSupply.Level;
                        tmpSupply.ColorantIndex = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.3.1." + Convert.ToString(i + 1), _printerDevice);
                    }
                    else
                    {
                        tmpSupply.ColorantValue = "NoApply";
                        tmpSupply.MaxCapacity = -2;
                        tmpSupply.Unit = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.7.1." + Convert.ToString(i + 1), _printerDevice);
                        tmpSupply.Type = (SupplyType)SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.5.1." + Convert.ToString(i + 1), _printerDevice);
                        tmpSupply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1." + Convert.ToString(i + 1), _printerDevice);
                        tmpSupply.StatusRemain = tmpSupply.Level;
                        tmpSupply.ColorantIndex = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.3.1." + Convert.ToString(i + 1), _printerDevice);
                    }
                }
                catch
                { }
            }
            foreach (Supply sup in _printerDevice.SuppliesList)
            {
                try
                {
                    // The serial starts 9 characters after the marker, so "Drum S/N:CRUM-77"
                    // yields "77" and the description "Drum ". A failure clears SerialNumber
                    // instead.
                    if (sup.Description.ToLower().IndexOf("s/n:crum") > -1)
                    {
                        int iniIndex = sup.Description.ToLower().IndexOf("s/n:crum");
                        sup.SerialNumber = sup.Description.Substring(iniIndex + 9);
                        sup.Description = sup.Description.Substring(0, iniIndex);
                    }
                }
                catch
                {
                    sup.SerialNumber = "";
                }
            }
        }
        public override void LoadCountersList()
        {
            Counter count = null;

            count = new Counter(CounterType.Life);
            count.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, count);

            count = new Counter(CounterType.Print);
            count.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.34", _printerDevice);
            count.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.33", _printerDevice);
            // Total is the sum of the two reads; for example, Mono 1200 and Color 300 give 1500.
            count.Total = count.Mono + count.Color;
            Statistic.AddCounter(_printerDevice, count);
        }
    }
}
