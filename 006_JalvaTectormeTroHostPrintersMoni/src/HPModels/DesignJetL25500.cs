/*
 * Gathers supply and usage statistics for one printer device over SNMP and from an XML usage
 * document, and writes them into the device passed to the constructor. LoadSuppliesList scans
 * description rows at odd indices until a read fails or comes back empty. It registers each
 * description as a Supply, then makes a second pass over the device's SuppliesList to fill
 * colorant, capacity, unit, type, level, part number and serial number. LoadCountersList fetches
 * the usage document once and sums media usage and ink consumption into two counters.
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
   /// The design jet l25500.
   /// </summary>
   public class DesignJetL25500 : HPStatistics
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="DesignJetL25500"/> class.
      /// </summary>
      /// <param name="printerDevice">The printer device.</param>
      public DesignJetL25500(PrinterDevice printerDevice)
      {
         this._printerDevice = printerDevice;
      }

      /// <summary>
      /// Loads the supplies list.
      /// </summary>
      public override void LoadSuppliesList()
      {
         // index advances by two, so descriptions come from rows 1, 3, 5 and so on.
         int index = 1;

         //Load Supplies Description and Model Part Number
         while (true)
         {
            Supply supply = new Supply();
            // Any exception inside this block ends the whole description scan, not just this row.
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

            // An empty description ends the scan, and no row after it is read.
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

         // Second pass: each supply is matched to rows by its position i in SuppliesList, not by
         // the row its description came from.
         for (int i = 0; i < this._printerDevice.SuppliesList.Count; i++)
         {
            var supply = this._printerDevice.SuppliesList[i];

            try
            {
               // Colorant reads row i+1, undoubled.
               supply.ColorantValue = SnmpHelper.GetResponse(descriptionOID + Convert.ToString((i + 1)), this._printerDevice).ToString();
            }
            catch
            {
               supply.ColorantValue = "NoApply";
            }

            try
            {
               // Capacity reads row (i+1)*2 and doubles the value. For i = 0 it reads row 2, and a
               // reported 50 is stored as 100. A failed query stores -999.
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
               // Level is doubled the same way as capacity, so 20 of 50 becomes 40 of 100 and the
               // ratio is unchanged.
               supply.Level = 2 * SnmpHelper.GetResponseInt32(remainCodeOID + Convert.ToString((i + 1) * 2), this._printerDevice);
            }
            catch
            {
               supply.Level = -999;
            }

            try
            {
               // The part number is the text between the first '(' and the first ')'. For "Black
               // (AB12)" the brackets sit at 6 and 11, which gives "AB12" and leaves the
               // description as "Black ". With no '(' IndexOf returns -1, Substring throws, and
               // both fields keep their values.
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
               // Reads a vendor row keyed by i+1 and drops its first two characters. A failed
               // query or a value shorter than two characters leaves SerialNumber unset.
               supply.SerialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.5.4." +
                  Convert.ToString(i + 1) + ".18.0", this._printerDevice).ToString();

               supply.SerialNumber = supply.SerialNumber.Substring(2);
            }
            catch
            { }

            // Called only after every field above has a value or a fallback.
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

         // Fetched once, outside both try blocks, so a failure here leaves the method before any
         // counter is added.
         XmlDocument xmldoc = hpXMLHelper.GetOpenUsage();

         try
         {
            foreach (XmlNode xnCounter in xmldoc.SelectNodes("/Serviceability/Printer_Usage/Media_Usage/Media"))
            {
               var sUsage = Convert.ToDouble(xnCounter.SelectSingleNode("./Usage").InnerText.ToString(), CultureInfo.InvariantCulture);

               // Each Usage is scaled by 100 and rounded to the nearest integer, so 2.5 and 1.25
               // add 250 + 125 = 375.
               counter.Total = counter.Total + Convert.ToInt32(sUsage * 100);
            }

            // Reached only if every Media node parses. One missing Usage or bad number drops the
            // whole counter. With no Media nodes, the counter is still added with its starting
            // Total.
            Statistic.AddCounter(this._printerDevice, counter);
         }
         catch
         {

         }

         // Kept in its own try so that a failure in the media totals does not stop the ink totals.
         Counter counterInk = new Counter(Business.Counters.CounterType.InkConsumed);

         try
         {
            foreach (XmlNode xnCounter in xmldoc.SelectNodes("/Serviceability/Printer_Usage/Cartridges/Cartridge"))
            {
               foreach (XmlNode xnCounterType in xnCounter.SelectNodes("./Type"))
               {
                  var sUsage = Convert.ToDouble(xnCounterType.SelectSingleNode("./Total_Ink_Consumed").InnerText.ToString(), CultureInfo.InvariantCulture);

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
