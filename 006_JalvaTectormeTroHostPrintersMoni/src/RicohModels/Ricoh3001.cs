/*
 * Reads page counters for one device over SNMP, splits most of them into mono and colour parts,
 * and records each one with Statistic.AddCounter, while supplies come from the base class. The
 * device passed to the constructor is kept in the inherited _printerDevice field, which every read
 * uses. For the grand total, only Total and Mono are read, and SetDiference derives Color. The
 * other counters either read both parts and sum them, derive Color by subtraction, or store only
 * Total.
 */
using System;

using JalvaTec.Core.Classes;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    public class Ricoh3001 : RicohStatistics
    {
       
        public Ricoh3001(PrinterDevice pd)
        {
            _printerDevice = pd;
        }


        /// <summary>
        /// Derives Color as the absolute gap between Total and Mono, and clears both parts when
        /// they cannot add up to Total, which happens only when Mono exceeds Total. For example,
        /// Total 1000 and Mono 700 give Color 300, which is kept. Total 500 and Mono 700 give Color
        /// 200, but the sum 900 differs from 500, so Mono and Color become 0 while Total stays 500.
        /// </summary>
        private void SetDiference(Counter c)
        {
            c.Color = Math.Abs(c.Total - c.Mono);

            if ((c.Mono + c.Color) != c.Total)
            {
                c.Mono = 0;
                c.Color = 0;
            }

        }

        /// <summary>
        /// Carrega as contagens de páginas contabilizadas em um array único.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter c = new Counter(CounterType.TotalPrints);

            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.22", _printerDevice);
            // SetDiference works from both Total and Mono, so it must run after both reads.
            SetDiference(c);
            
            Statistic.AddCounter(_printerDevice, c);

            c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.ColorCopies);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.19",_printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.20",_printerDevice);
            c.Total = c.Mono + c.Color;

            Statistic.AddCounter(_printerDevice,c);

            c= new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.ColorPrints);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.17",_printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.18",_printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice,c);

            c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.MonoCopies);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.6", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.7",_printerDevice);
            // Color is plain Total minus Mono, with no SetDiference check. For example, Total 400
            // and Mono 350 give 50.
            c.Color = c.Total - c.Mono;
            Statistic.AddCounter(_printerDevice, c);

            c= new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.PartialPrints);
            // The partial and partial-total counters carry only Total; Mono and Color are left
            // unset.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.47",_printerDevice);
            Statistic.AddCounter(_printerDevice,c);

            c= new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.ColorPartialTotalPrints);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.74",_printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.75",_printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice,c);

            c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.PartialTotalPrints);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.65", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
        }

       
        /// <summary>
        /// Carrega informações dos suprimentos da impressora. Monta uma lista de suprimentos.
        /// </summary>
        public override void LoadSuppliesList()
        {

                base.LoadSuppliesList();
            
        }
    }
}
