/*
 * Reuses XeroxWorkCentre5230's supply logic on the same device. For counters it takes the
 * inherited list, zeroes the print sheet counter's mono/colour split and adds a copy image counter
 * read by SNMP.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxWorkCenterPro123 : XeroxStatistics
    {
        public XeroxWorkCenterPro123(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        #region LoadSuppliesList

        public override void LoadSuppliesList()
        {
            // The other model's loader fills this _printerDevice's SuppliesList, and nothing is
            // adjusted afterwards.
            new XeroxWorkCentre5230(_printerDevice).LoadSuppliesList();
        }

        #endregion

        #region LoadCounterList

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            foreach (Counter counter in _printerDevice.CountersList)
            {
                if (counter.Type == CounterType.PrintSheetCounter)
                {
                    counter.Mono = 0;
                    counter.Color = 0;
                }
            }

            Counter printerClientsList = new Counter(CounterType.CopyImageCounter);
            // The single SNMP value is stored as both Total and Mono; Color is not set here.
            printerClientsList.Total = printerClientsList.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.103.20.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, printerClientsList);
        }

        #endregion
    }
}
