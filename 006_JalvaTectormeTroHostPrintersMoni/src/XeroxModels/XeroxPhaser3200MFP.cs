/*
 * Reads counters and supplies for a device from fixed SNMP OIDs. LoadSuppliesList fetches
 * descriptions by row index into a local list until a read fails or returns an empty description.
 * It then fills each entry's colorant, capacity, unit, type, level and index, and finally puts
 * only toner and Opc supplies into a fresh _printerDevice.SuppliesList. LoadCountersList builds
 * Life, Copy, Fax and Print counters with one GET each.
 */
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxPhaser3200MFP : XeroxStatistics
    {
        public XeroxPhaser3200MFP(PrinterDevice pd) { _printerDevice = pd; }

        public override void LoadCountersList()
        {
            Counter tmpCounter = new Counter(CounterType.Life);
            // OIDGeneral comes from the base class. Each counter is filled and added before the
            // next one is created, which is why tmpCounter can be reused.
            tmpCounter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.Copy);
            tmpCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.10.20.14", _printerDevice);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.Fax);
            tmpCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.10.20.13", _printerDevice);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.Print);
            // The chained assignment gives Total and Mono the same value; Color is not set here.
            tmpCounter.Total = tmpCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, tmpCounter);
        }

        public override void LoadSuppliesList()
        {
            List<Supply> tmpLstSupply = new List<Supply>();
            // The device list is replaced up front, so supplies from an earlier call are dropped
            // and only the entries filtered at the end are put in it.
            _printerDevice.SuppliesList = new List<Supply>();

            string _oidFirstPosicao = oIDDescriptionInitial;
            int _index = 1;
            while (true)
            {
                Supply tmpSupply = new Supply();
                try
                {
                    object response = SnmpHelper.GetResponse(_oidFirstPosicao + _index.ToString(), _printerDevice);
                    // A description arrives either as a string or as an OctetString that
                    // hexToString converts; the character replacement runs in both cases.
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

                // An empty description ends the walk, as a failed read does.
                if (tmpSupply.Description.Length == 0) { break; }

                tmpLstSupply.Add(tmpSupply);
                _index++;
            }
            // Todos os suprimentos devem ser trocados segundo relatorio de referencia, unit full (used), - sem permissão para ler o valor.
            for (int i = 0; i < tmpLstSupply.Count; i++)
            {
                Supply tmpSupply = tmpLstSupply[i];
                // Position i+1 equals the _index used for this description during the walk, so it
                // serves as the row index for every OID below and as part of ClientControlID.
                tmpSupply.ClientControlID = _oidFirstPosicao + Convert.ToString(i + 1);

                try
                {
                    // Entries described as toner get fixed values and the Toner type without
                    // asking the device; all others read unit and type from it. If a read throws,
                    // the empty catch keeps whatever fields were set before it.
                    if (tmpSupply.Description.ToLower().IndexOf("toner") > -1)
                    {
                        tmpSupply.ColorantValue = "black";
                        tmpSupply.MaxCapacity = 3000;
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
            foreach (Supply supply in tmpLstSupply)
            {
                // Only Toner and Opc supplies are kept, and MaxCapacity is forced to -2 here,
                // which replaces the 3000 set for toner above.
                if (supply.Type == SupplyType.Toner || supply.Type == SupplyType.Opc)
                {
                    supply.MaxCapacity = -2;
                    _printerDevice.SuppliesList.Add(supply);
                }
            }
        }
    }
}
