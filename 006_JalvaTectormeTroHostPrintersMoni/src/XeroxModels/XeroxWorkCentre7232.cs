/*
 * Turns one device's SNMP answers into counter and supply figures. LoadCountersList reads fixed
 * OIDs with SnmpHelper.GetResponseInt32, fills a fresh Counter for each category and passes it to
 * Statistic.AddCounter. LoadSuppliesList lets the base class fill _printerDevice.SuppliesList and
 * then rescales the entries reported in unit code 13. Both methods read the device stored by the
 * constructor, so they rely on it having been given a PrinterDevice.
 */
using System;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.Core.Net.Protocols.SNMP;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxWorkCentre7232 : XeroxStatistics
    {
        public XeroxWorkCentre7232(PrinterDevice pd)
        {
            _printerDevice = pd;
        }
        public override void LoadCountersList()
        {
            Counter c = new Counter(CounterType.PageCountingTotal);
            // OIDGeneral is not declared in this class, so the total page count comes from
            // whatever OID the base type holds there.
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            // c is given a new Counter before each group, so every AddCounter call receives its
            // own object.
            c = new Counter(CounterType.CopyCounting);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.7", _printerDevice);//0000011  
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.29", _printerDevice);//0000037
            // The total here is computed rather than read: 120 mono and 30 color give 150.
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);

            
            c = new Counter(CounterType.CopyCountingTotal);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.103.20.3", _printerDevice);//0000141
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.103.20.25", _printerDevice);//0000165
            c.Total = c.Mono + c.Color ;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.PrintingCountingTotal);//0000107
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.71", _printerDevice);
            // Only one value is read for this category, and it is copied into Mono, so the counter
            // shows it as all mono.
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);
                                   
            c = new Counter(CounterType.FaxCounter);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.102.20.66", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            //Typed - numbr -36h
            c = new Counter(CounterType.CopyCounterSimpleSrtNumbr);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.39", _printerDevice); //0000026
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.CopyCounting_S_2sided);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.44", _printerDevice); 
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.43", _printerDevice);

            // Unlike the groups above, Total is a third reading of its own rather than Mono plus
            // Color, so it need not equal their sum.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.47", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.FaxCounterSimpleSrt);//0000105
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.102.20.12", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ScanValueSimpleSrt);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.102.20.21", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ScanCntrSrt);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.102.20.23", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

        }
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply s in _printerDevice.SuppliesList)
            {
                if (s.Unit == 13)
                {
                    // Entries in unit 13 get MaxCapacity -2 whatever the base loader read, and
                    // their Level is rescaled below.
                    s.MaxCapacity = -2;

                    try
                    {
                        // The level is multiplied by 6.02 and rounded as a decimal with
                        // Math.Round, which rounds halves to even; a level of 50 gives 301.0 and
                        // then 301.
                        double lvl = ((Convert.ToDouble(s.Level)) * 6.02);
                        s.Level = Convert.ToInt32(Math.Round(Convert.ToDecimal(lvl), 0));
                    }
                    catch
                    {
                        // If a conversion throws, for example when the scaled value exceeds the
                        // Int32 range, the level is multiplied by a plain 6 instead.
                        s.Level = (s.Level * 6);
                    }
                }
            }
         
        }
    }
}
