/*
 * Adjusts the inherited supply list and reads three page and scanner counters over SNMP for one
 * printer device. None of these queries is guarded, so a failed query leaves the method early.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
   using JalvaTec.tormeTro.Host.Business;
   using JalvaTec.tormeTro.Host.Business.Counters;
   using System;

   /// <summary>
   /// Hp Bussines Inkjet 2800
   /// </summary>
   internal class HPBusinessInkjet2800 : HPStatistics
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="HPBusinessInkjet2800"/> class.
      /// </summary>
      /// <param name="printerDevice">The printer device.</param>
      public HPBusinessInkjet2800(PrinterDevice printerDevice)
      {
         this._printerDevice = printerDevice;
      }

      public override void LoadSuppliesList()
      {
         // The base class fills SuppliesList first, and this loop then overrides two fields on
         // each entry by position.
         base.LoadSuppliesList();

         string suplLvlOID = ".1.3.6.1.2.1.43.11.1.1.9.1.";

         for (int i = 0; i < this._printerDevice.SuppliesList.Count; i++)
         {
            // Every supply gets MaxCapacity -2, and StatusRemain comes straight from level row
            // i+1.
            this._printerDevice.SuppliesList[i].MaxCapacity = -2;
            this._printerDevice.SuppliesList[i].StatusRemain = SnmpHelper.GetResponseInt32(suplLvlOID + Convert.ToString(i + 1), this._printerDevice);
         }
      }

      /// <summary>
      /// Loads the Counters List.
      /// </summary>
      public override void LoadCountersList()
      {
         Counter counter = new Counter();

         counter = new Counter(CounterType.CyclePages);
         // This counter and the next both read OIDGeneral and copy Total into Color. If a read
         // fails, the counters added before it stay recorded.
         counter.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, this._printerDevice);
         counter.Color = counter.Total;
         Statistic.AddCounter(this._printerDevice, counter);

         counter = new Counter(CounterType.ImpressionOnPortrait);
         counter.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, this._printerDevice);
         counter.Color = counter.Total;
         Statistic.AddCounter(this._printerDevice, counter);

         counter = new Counter(CounterType.Scanner);
         counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.22.0", this._printerDevice);
         // The scanner total is copied into Mono instead.
         counter.Mono = counter.Total;
         Statistic.AddCounter(this._printerDevice, counter);
      }
   }
}
