/*
 * Loads statistics for one Ricoh colour model. Fixed flags mark it as colour and duplex, but not
 * copier, fax or scanner. The firmware text is built from one SNMP string. Counters and supplies
 * follow the same pattern: the base class runs first, then this class overwrites chosen entries
 * with model-specific SNMP reads. Copy counters get separate Mono and Color values, and supplies
 * are matched by colorant name.
 */
using System;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    public class RicohAficioSPC242DN : RicohStatistics
    {

        public RicohAficioSPC242DN(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }

        public override string GetFirmwareVersion()
        {
            // The reply is split on semicolons and fields 3 to 5 are joined with "¬". For example,
            // "a;b;c;d;e;f" gives "d¬e¬f". A reply with fewer than six fields throws
            // IndexOutOfRangeException, which is not caught here.
            string[] l = SnmpHelper.GetResponse(".1.3.6.1.4.1.2699.1.2.1.2.1.1.3.1", _printerDevice).ToString().Split(";".ToCharArray());
            return l[3] + "¬" + l[4] + "¬" + l[5];
        }

        public override void LoadCountersList() {
            base.LoadCountersList();
            // Only Copy counters already in the list are changed. Their Total is left as the base
            // class set it, so it is not recomputed from Mono and Color.
            foreach (Counter c in _printerDevice.CountersList)
            {
                if (c.Type == CounterType.Copy)
                {
                    c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.6", _printerDevice);
                    c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.5", _printerDevice);
                }
            }
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            // Colorant names are compared after lower-casing, so letter case does not matter.
            // Entries with other names keep the base value. Black reads index 4, while cyan,
            // magenta and yellow read indexes 1 to 3.
            foreach (Supply s in _printerDevice.SuppliesList)
            {
                /*Supply implementation for C242*/
                if (s.ColorantValue.ToLower().Equals("black"))
                {
                    s.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5.4", _printerDevice);
                }
                if (s.ColorantValue.ToLower().Equals("cyan"))
                {
                    s.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5.1", _printerDevice);
                }
                if (s.ColorantValue.ToLower().Equals("magenta"))
                {
                    s.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5.2", _printerDevice);
                }
                if (s.ColorantValue.ToLower().Equals("yellow"))
                {
                    s.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5.3", _printerDevice);
                }
                
            }
        }

    }
}
