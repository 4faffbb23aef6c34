/*
 * Adapts the inherited Okidata supply and counter loading for this model. Each override runs the
 * base load first and then corrects the results in place on _printerDevice. Both loops depend on
 * the base call having filled SuppliesList or CountersList.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    internal class C711WT : OkidataStatistics
    {
        public C711WT(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }        

        public override void LoadSuppliesList()
        {
            // Must run first: the loop below only rewrites entries that the base load placed in
            // SuppliesList.
            base.LoadSuppliesList();

            //Ajustar informações do waste e do maintenance value(retornam valores fora do normal do convencional)
            foreach (Supply oSupply in _printerDevice.SuppliesList)
            {
                if (oSupply.Type == (SupplyType)15 || oSupply.Type == (SupplyType)20)
                {
                    // Inverts the percentage for supply types 15 and 20; for example, a reading of
                    // 30 becomes 70.
                    oSupply.StatusRemain = 100 - oSupply.StatusRemain;
                }
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            //correção de erro de contadores duplicados na versão base.
            foreach (Counter oCounter in _printerDevice.CountersList)
            {
                if (oCounter.Type == (CounterType)20)
                {
                    // Only Mono and Color are cleared; the Total of the type 20 counter stays as
                    // the base load set it.
                    oCounter.Mono = oCounter.Color = 0;
                }
            }

            var oCounter2 = new Counter((CounterType)1001);
            // This counter is added after the loop, so the zeroing above does not touch it. Color
            // mirrors the single Total read.
            oCounter2.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.3.1", _printerDevice);
            oCounter2.Color = oCounter2.Total;
            Statistic.AddCounter(_printerDevice, oCounter2);
        }
    }
}
