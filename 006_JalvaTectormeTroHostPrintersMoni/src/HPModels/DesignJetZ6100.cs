/*
 * Builds supply and usage statistics for one printer device from SNMP replies and an XML usage
 * document. LoadSuppliesList registers one Supply for each description found at rows 1, 3, 5 and
 * onward, stopping at the first failed or empty reply. A second pass over SuppliesList fills each
 * supply, taking capacity, unit, type and level from even rows and doubling capacity and level.
 * LoadCountersList totals media usage and ink consumption into two counters.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
   using Business = JalvaTec.tormeTro.Host.Business;
   using JalvaTec.tormeTro.Host.Business;
   using JalvaTec.tormeTro.Host.Business.Counters;
   using JalvaTec.tormeTro.Host.Business.Supplies;
   using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
   using System;
   using System.Collections.Generic;
   using System.Globalization;
   using System.Xml;

   /// <summary>
   /// The design jet z6100.
   /// </summary>
   public class DesignJetZ6100 : HPStatistics
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="DesignJetZ6100"/> class.
      /// </summary>
      /// <param name="printerDevice">The printer device.</param>
      public DesignJetZ6100(PrinterDevice printerDevice)
      {
         this._printerDevice = printerDevice;
      }

      /// <summary>
      /// Loads the supplies list.
      /// </summary>
      public override void LoadSuppliesList()
      {
         // Starts at row 1 and steps by two, so only odd rows are asked for descriptions.
         int index = 1;

         //Load Supplies Description and Model Part Number
         while (true)
         {
            Supply supply = new Supply();
            // Any exception here ends the description scan altogether.
            try
            {
               var supplyDescription = SnmpHelper.GetResponse(oIDDescriptionInitial + index.ToString(), this._printerDevice);

               if (supplyDescription is string)
               {
                  supply.Description = supplyDescription.ToString();

                  supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
               }
               else if (supplyDescription is Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString)
               {
                  if (supplyDescription as Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString != null)
                  {
                     supply.Description = hexToString(supplyDescription);
                  }

                  supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
               }
            }
            catch
            {
               break;
            }

            // An empty description ends the scan.
            if (supply.Description.Length == 0)
            {
               break;
            }

            Statistic.AddSupply(this._printerDevice, supply);

            index = index + 2;
         }

         string descriptionOID = ".1.3.6.1.2.1.43.12.1.1.4.1.";
         string maxCodeOID = ".1.3.6.1.2.1.43.11.1.1.8.1.";
         string remainCodeOID = ".1.3.6.1.2.1.43.11.1.1.9.1.";
         string typeCodeOID = ".1.3.6.1.2.1.43.11.1.1.5.1.";
         string unitCodeOID = ".1.3.6.1.2.1.43.11.1.1.7.1.";

         // Supplies are tied to rows by their position i in SuppliesList.
         for (int i = 0; i < this._printerDevice.SuppliesList.Count; i++)
         {
            var supply = this._printerDevice.SuppliesList[i];

            try
            {
               // Colorant uses row i+1 directly, unlike the fields below.
               supply.ColorantValue = SnmpHelper.GetResponse(descriptionOID + Convert.ToString((i + 1)), this._printerDevice).ToString();
            }
            catch
            {
               supply.ColorantValue = "NoApply";
            }

            try
            {
               // Reads row (i+1)*2 and doubles it. For i = 1 that is row 4, and a reported 30
               // becomes 60. A failed query stores -999.
               supply.MaxCapacity = 2 * SnmpHelper.GetResponseInt32(maxCodeOID + Convert.ToString((i + 1) * 2), this._printerDevice);
            }
            catch
            {
               supply.MaxCapacity = -999;
            }

            try
            {
               supply.Unit = SnmpHelper.GetResponseInt32(unitCodeOID + Convert.ToString((i + 1) * 2), this._printerDevice);
            }
            catch
            {
               // Fallback unit code when the query fails.
               supply.Unit = 15;
            }

            try
            {
               supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(typeCodeOID + Convert.ToString((i + 1) * 2), this._printerDevice);
            }
            catch
            {
               supply.Type = SupplyType.supplyThatIsConsumed;
            }

            try
            {
               // Doubled like capacity, so the level-to-capacity ratio is the same as reported. A
               // failed query gives -999.
               supply.Level = 2 * SnmpHelper.GetResponseInt32(remainCodeOID + Convert.ToString((i + 1) * 2), this._printerDevice);
            }
            catch
            {
               supply.Level = -999;
            }

            try
            {
               // Splits "Name (PN)" into PartNumber "PN" and Description "Name ". If there is no
               // '(' or the ')' comes first, Substring throws and both fields stay as they were.
               var iIndex1 = supply.Description.IndexOf("(");
               var iIndex2 = supply.Description.IndexOf(")");

               supply.PartNumber = supply.Description.Substring(iIndex1, (iIndex2 - iIndex1)).Trim();
               supply.PartNumber = supply.PartNumber.Replace("(", "").Replace(")", "").Trim();

               supply.Description = supply.Description.Remove(iIndex1, (iIndex2 - iIndex1) + 1);
            }
            catch
            {
            }

            try
            {
               // Drops the first two characters of the vendor reply for row i+1. Any failure
               // leaves SerialNumber unset.
               supply.SerialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.5.4." +
                  Convert.ToString(i + 1) + ".18.0", this._printerDevice).ToString();

               supply.SerialNumber = supply.SerialNumber.Substring(2);
            }
            catch
            { }

            // Called only once all fields above are filled or defaulted.
            supply.CalcStatusSupply();
         }
      }

      /// <summary>
      /// Loads the counters list.
      /// </summary>
      public override void LoadCountersList()
      {
         Counter counter = new Counter(Business.Counters.CounterType.ImpressionToMap);
         HPXmlHelper hpXMLHelper = new HPXmlHelper(this._printerDevice);

         // The shared usage document is fetched outside the try blocks, so a failure here adds no
         // counters.
         XmlDocument xmldoc = hpXMLHelper.GetOpenUsage();

         try
         {
            foreach (XmlNode xnCounter in xmldoc.SelectNodes("/Serviceability/Printer_Usage/Media_Usage/Media"))
            {
               var sUsage = Convert.ToDouble(xnCounter.SelectSingleNode("./Usage").InnerText.ToString(), CultureInfo.InvariantCulture);

               // Each Usage is multiplied by 100 and rounded, so 1.75 adds 175.
               counter.Total = counter.Total + Convert.ToInt32(sUsage * 100);
            }

            // Added only if every Media node parsed. An empty list still adds the counter with its
            // starting Total.
            Statistic.AddCounter(this._printerDevice, counter);
         }
         catch
         {

         }

         // Has its own try, so a media failure does not stop the ink totals.
         Counter counterInk = new Counter(Business.Counters.CounterType.InkConsumed);

         try
         {
            foreach (XmlNode xnCounter in xmldoc.SelectNodes("/Serviceability/Printer_Usage/Cartridges/Cartridge"))
            {
               foreach (XmlNode xnCounterType in xnCounter.SelectNodes("./Type"))
               {
                  var sUsage = Convert.ToDouble(xnCounterType.SelectSingleNode("./Total_Ink_Consumed").InnerText.ToString(), CultureInfo.InvariantCulture);

                  // Adds Total_Ink_Consumed times 100, rounded, for every Type of every Cartridge.
                  counterInk.Total += Convert.ToInt32(sUsage * 100);
               }
            }

            Statistic.AddCounter(this._printerDevice, counterInk);
         }
         catch
         {

         }
      }
   }
}
