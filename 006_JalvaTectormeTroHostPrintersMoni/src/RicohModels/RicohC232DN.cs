/*
 * Reads counters and toner levels for one Ricoh colour model over SNMP. LoadCountersList adds four
 * counters in order: Total, Copy, CopyDuplex and CopyDualPage. Colour pages are derived by
 * subtracting a mono reading from a total reading. LoadSuppliesList lets the base class run first
 * and then sets each toner's remaining level from the OID matching its exact colorant name.
 */
using System;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    public class RicohC232DN : RicohStatistics
    {

        public RicohC232DN(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            Counter cUnique = new Counter(CounterType.Total);

            cUnique.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            // Mono uses the same entry (index 3) as the Copy counter's Mono below.
            cUnique.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.3", _printerDevice);
            // Color is the difference, with no lower bound applied. For example, Total 5000 and
            // Mono 4200 give 800.
            cUnique.Color = cUnique.Total - cUnique.Mono;

            Statistic.AddCounter(_printerDevice, cUnique);

            /*Copy/Print Total*/
            Counter c = new Counter(CounterType.Copy);
            // Copy's total comes from index 2 rather than the general OID, so it can differ from
            // the Total counter.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.2", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.3", _printerDevice);
            c.Color = (c.Total - c.Mono);

            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.CopyDuplex);

            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.21", _printerDevice);

            Statistic.AddCounter(_printerDevice, c);

            /*Copy Dual Page*/
            c = new Counter(CounterType.CopyDualPage);

            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.20", _printerDevice);

            Statistic.AddCounter(_printerDevice, c);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            // Only Toner entries are touched, and names are matched with case-sensitive ==, so
            // "cyan" or "CYAN" keeps its base value. Black reads index 1, while cyan, magenta and
            // yellow read indexes 2 to 4.
            foreach (Supply s in _printerDevice.SuppliesList)
            {
                /*Cyan*/
                if (s.Type == SupplyType.Toner && s.ColorantValue == "Cyan")
                {
                    s.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5.2", _printerDevice);
                }

                /*Magenta*/
                if (s.Type == SupplyType.Toner && s.ColorantValue == "Magenta")
                {
                    s.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5.3", _printerDevice);
                }

                /*Yellow*/
                if (s.Type == SupplyType.Toner && s.ColorantValue == "Yellow")
                {
                    s.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5.4", _printerDevice);

                }

                /*Black*/
                if (s.Type == SupplyType.Toner && s.ColorantValue == "Black")
                {
                    s.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5.1", _printerDevice);

                }
                
            }
        }

    }
}
