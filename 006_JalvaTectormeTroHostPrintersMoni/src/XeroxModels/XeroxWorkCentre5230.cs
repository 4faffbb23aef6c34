/*
 * Loads supplies by walking the supply description column over SNMP and reads counters through the
 * base class, then adjusts both for this model. Each row's index, taken from the returned OID,
 * selects that row's type, colorant, capacity and level cells. CalcStatusSupply runs on each
 * supply before the post-pass changes MaxCapacity and Type.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxWorkCentre5230 : XeroxStatistics
    {
        public XeroxWorkCentre5230(PrinterDevice pd)
        {
            _printerDevice = pd;
        }
        /// <summary>
        /// Maps colorant indices 1 to 4 to a fixed colour name and any other value to "NoApply".
        /// </summary>
        private string GetColor(Supply s)
        {
            switch (s.ColorantIndex)
            {
                case 1:
                    return "black";
                case 2:
                    return "yellow";
                case 3:
                    return "magenta";
                case 4:
                    return "cyan";
                default:
                    return "NoApply";
            }
        }

        public override void LoadSuppliesList()
        {
            // The list is replaced rather than appended to, so each call yields only the supplies
            // read during that call.
            _printerDevice.SuppliesList = new List<Supply>();
            string OIDUSAGEINDEX = ".1.3.6.1.2.1.43.11.1.1.6.1";
            string OIDTYPE = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string OIDCOLORINDEX = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            string OIDMAXCAP = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string OIDADJCOUNT = ".1.3.6.1.2.1.43.11.1.1.9.1.";


            while (true)
            {
                Supply supply = new Supply();
                supply.Description = SnmpHelper.GetNextResponse(ref OIDUSAGEINDEX, _printerDevice).ToString();

                // GetNextResponse advances OIDUSAGEINDEX by reference, so once the returned OID
                // falls outside this prefix the rows are exhausted. No try block surrounds these
                // reads, so any exception from them propagates to the caller.
                if (!OIDUSAGEINDEX.Contains("1.3.6.1.2.1.43.11.1.1.6.1."))
                {
                    break;
                }

                // The row index is the last OID segment, so an OID ending ".6.1.4" gives 4, which
                // is appended to each column prefix below.
                int OIDSuffix = Convert.ToInt32(OIDUSAGEINDEX.Substring(OIDUSAGEINDEX.LastIndexOf(".") + 1));

                supply.ClientControlID = OIDSuffix.ToString();
                supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(OIDTYPE + OIDSuffix.ToString(), _printerDevice);
                supply.ColorantIndex = SnmpHelper.GetResponseInt32(OIDCOLORINDEX + OIDSuffix.ToString(), _printerDevice);
                supply.ColorantValue = GetColor(supply);

                supply.MaxCapacity = SnmpHelper.GetResponseInt32(OIDMAXCAP + OIDSuffix.ToString(), _printerDevice);
                supply.Level = SnmpHelper.GetResponseInt32(OIDADJCOUNT + OIDSuffix.ToString(), _printerDevice);

                supply.CalcStatusSupply();

                _printerDevice.SuppliesList.Add(supply);
            }

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                if (supply.Type == SupplyType.ImagingUnit)
                {
                    // This runs after CalcStatusSupply, so the -2 replaces the capacity only after
                    // the status was computed from the SNMP value.
                    supply.MaxCapacity = -2;
                }

                if (supply.Type == SupplyType.TonerCartridge)
                {
                    supply.Type = SupplyType.InkCartridge;
                }
            }
        }

        public override void LoadCountersList()
        {
            // Counters come from the base class; afterwards only the EngineCycles Mono value is
            // cleared, and its Total stays as read.
            base.LoadCountersList();

            foreach (Counter counter in _printerDevice.CountersList)
            {
                if (counter.Type == CounterType.EngineCycles)
                {
                    counter.Mono = 0;
                }
            }
        }
    }
}
